// Stand-in for Google Mobile Ads: a BannerView that works through the game's
// IGoogleMobileAdsBannerClient. There is no ad network here: the client serves no ad and logs
// what it is asked. See README.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);
		public static readonly AdSize SmartBanner = new AdSize(-1, -2);
		public int Width { get; private set; }
		public int Height { get; private set; }
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly IGoogleMobileAdsBannerClient client = new LoggingBannerClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client.CreateBannerView(adUnitId, adSize, position);
		}
		/// <summary>
		/// LoadAd here only logs, so no loaded or failed ad is ever reported, unlike the Google
		/// Mobile Ads banner, which reports either through its events.
		/// </summary>
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	class LoggingBannerClient : IGoogleMobileAdsBannerClient
	{
		string unit;
		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			unit = adUnitId;
			Debug.Log(string.Format("[Ads] banner {0} ({1}x{2}) at {3}", adUnitId, adSize.Width, adSize.Height, position));
		}
		public void LoadAd(AdRequest request) { Debug.Log("[Ads] banner " + unit + ": no ad network, no ad served"); }
		public void ShowBannerView() { Debug.Log("[Ads] banner " + unit + " shown"); }
		public void HideBannerView() { Debug.Log("[Ads] banner " + unit + " hidden"); }
		public void DestroyBannerView() { Debug.Log("[Ads] banner " + unit + " destroyed"); }
	}
}
