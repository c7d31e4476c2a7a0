using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The AdMob interstitial. One is loaded at start; _showInterstitial shows it if it is loaded and
/// loads the next for the current InterstitialAdUnitID, which Tema may change.
/// </summary>
public class AdmobMIRETRA_Interstitial : MonoBehaviour
{
	public string InterstitialAdUnitID;
	static AdmobMIRETRA_Interstitial instance;
	static InterstitialAd interstitial;

	void Awake () {
		instance = this;
		Carregar ();
	}

	static void Carregar(){
		interstitial = new InterstitialAd (instance.InterstitialAdUnitID);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}
	public static void _showInterstitial(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
		Carregar ();
	}
}
