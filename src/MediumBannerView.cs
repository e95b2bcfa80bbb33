/*
 * Requests a medium banner when this object starts and hides that banner whenever the object is
 * disabled.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class MediumBannerView : MonoBehaviour
{
    BannerView banner;

    void Start()
    {
        banner = BannerManager.Instance.RequestMediumBanner();
    }

    void OnDisable()
    {
        //활성화가 풀리면 배너도 내린다.
        if (banner != null)
        {
            banner.Hide();
        }
    }
}
