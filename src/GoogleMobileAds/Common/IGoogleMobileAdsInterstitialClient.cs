using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface for sending interstitial events to the Mobile Ads Plugin.
    /// </summary>
    interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates the interstitial ad.
        /// </summary>
        /// <param name="adUnitId">The app's interstital ad unit id.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads a Google ad request into the interstitial.
        /// </summary>
        /// <param name="request">An ad request with targeting information.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns whether the ad has been loaded and is ready to be displayed.
        /// </summary>
        /// <returns><c>true</c> if the ad is ready to display; otherwise, <c>false</c>.</returns>
        bool IsLoaded();

        /// <summary>
        /// Displays the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad resources.
        /// </summary>
        void DestroyInterstitial();
    }
}
