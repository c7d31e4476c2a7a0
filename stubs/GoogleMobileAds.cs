// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): ads load at once; Show prints the
// ad unit shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}
	public enum AdPosition { Bottom }
	public class BannerView
	{
		string adUnitId;
		public BannerView (string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) {}
		public void Show () { Console.WriteLine ("AdMob banner shown: " + adUnitId); }
	}
	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;
		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		/// <summary>
		/// Loaded at once here; the plugin loads over the network, so IsLoaded turns true only
		/// later.
		/// </summary>
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		public void Show ()
		{
			Console.WriteLine ("AdMob interstitial shown: " + adUnitId);
			loaded = false;
		}
	}
}
