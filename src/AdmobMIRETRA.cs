using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The AdMob banner. _get loads a banner for BannerAdUnitID, which Tema may change, and _showBanner
/// shows the last one loaded.
/// </summary>
public class AdmobMIRETRA : MonoBehaviour
{
	public string BannerAdUnitID;
	static AdmobMIRETRA instance;
	static BannerView banner;

	void Awake () {
		instance = this;
	}

	public static void _get(){
		banner = new BannerView (instance.BannerAdUnitID, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd (new AdRequest.Builder ().Build ());
	}
	public static void _showBanner(){
		banner.Show ();
	}
}
