using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface for sending banner events to the Mobile Ads Plugin.
    /// </summary>
    interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates the banner view.
        /// </summary>
        /// <param name="adUnitId">The app's ad unit id.</param>
        /// <param name="adSize">The size of the banner to create.</param>
        /// <param name="position">The position of the banner on the screen.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads a Google ad request into the banner.
        /// </summary>
        /// <param name="request">An ad request with targeting information.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner view on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view on the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view and frees any resources associated with it.
        /// </summary>
        void DestroyBannerView();
    }
}
