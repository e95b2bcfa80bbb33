namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface to listen for events raised by the Google Mobile Ads Plugin.
    /// </summary>
    interface IAdListener
    {
        void FireAdLoaded();

        /// <summary>
        /// The only event here that takes an argument, a message string.
        /// </summary>
        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
