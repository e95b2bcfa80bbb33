using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests and removes the game's ad banners; the ad unit ids are settings of the scene object.
/// </summary>
public class BannerManager : UnitySingletonPersistent<BannerManager>
{
	public string bottomBannerUnitId = string.Empty;
	public string mediumBannerUnitId = string.Empty;

	private BannerView bottomBanner;

	public void RequestBottomBanner()
	{
		if (bottomBanner == null)
		{
			bottomBanner = new BannerView(bottomBannerUnitId, AdSize.SmartBanner, AdPosition.Bottom);
			bottomBanner.LoadAd(new AdRequest.Builder().Build());
		}
		bottomBanner.Show();
	}

	public void DestroyBottomBanner()
	{
		if (bottomBanner != null)
		{
			bottomBanner.Destroy();
			bottomBanner = null;
		}
	}

	public BannerView RequestMediumBanner()
	{
		BannerView banner = new BannerView(mediumBannerUnitId, AdSize.MediumRectangle, AdPosition.Top);
		banner.LoadAd(new AdRequest.Builder().Build());
		banner.Show();
		return banner;
	}
}
