/*
 * Shows ads on schedules driven by win and death events, and pays out for watched rewarded videos.
 * Deaths count down two static counters, and wins count down a third. A finished video only sets
 * the static addCoin flag; Update on this instance then adds 100 coins to the HUDManager total and
 * saves it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Propaganda : MonoBehaviour
{
	public const int CounterReset = 3;
	private const int CounterResetAdmob = 2;
	private const int CounterResetAdmobWin = 3;
	/// <summary>
	/// These are static, so the countdowns carry over between scene loads and instances.
	/// </summary>
	public static int counterForAds = CounterReset; 
	public static int counterForAdsAdmob = CounterResetAdmob;
	public static int counterForAdsAdmobWin = CounterResetAdmobWin; 
	[Header("Configuração do UnityADS")]
	//Definição dos IDS
	public string UnityId;
	//Como de costume os Advertisement são estaticos, logo qualquer alteração em unity é global
	[Header("Configuração do UnityADS")]
	static bool addCoin;
	public HUDManager managerAcess;
	void Awake()
    {
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize (UnityId, false);// true <-- for testing, requires build settings -> Unity ADS ads enabling
		}
	}

	private void CallPropaganda()
	{
		AdmobMIRETRA._get();
		AdmobMIRETRA._showBanner();
		AdmobMIRETRA_Interstitial._showInterstitial();

		ShowRewardedAd (0);
	}
	
	void Start () {
		AdmobMIRETRA._get();
		AdmobMIRETRA._showBanner();
        Evento.DeathGame += showInterstitial;
        Evento.WinGame += showInterstitialWin;
	}
	void OnDestroy () {
		Evento.DeathGame -= showInterstitial;
		Evento.WinGame -= showInterstitialWin;
	}

    /// <summary>
    /// The static callback has no HUDManager reference, so the reward is applied here; for example,
    /// 250 coins becomes 350 and is saved at once.
    /// </summary>
    void Update()
    {
		if (addCoin == true) {
			managerAcess.CoinCount+=100;
			managerAcess.UpdateCoin();
			PlayerPrefs.SetInt ("CoinCount",managerAcess.CoinCount);
			addCoin = false;
		}
    }
    public void showInterstitialWin()
    {
        // Starting from 3, the third win reaches 0, shows the interstitial and resets the counter.
        counterForAdsAdmobWin--;
        if (counterForAdsAdmobWin <= 0)
        {
            AdmobMIRETRA_Interstitial._showInterstitial();
            counterForAdsAdmobWin = CounterResetAdmobWin;
        }
    }
    public void showInterstitial()
    {
		AdmobMIRETRA._showBanner();
        // Both counters drop on every death: with resets of 2 and 3, the interstitial shows on
        // deaths 2, 4 and 6, and the video on deaths 3 and 6.
        counterForAds--;
        counterForAdsAdmob--;
        if (counterForAdsAdmob <= 0)
        {
            AdmobMIRETRA_Interstitial._showInterstitial();
            counterForAdsAdmob = CounterResetAdmob;
        }
        if (counterForAds == 0)
        {
            ShowRewardedAd(0);
            counterForAds = CounterReset;
        }
    }

	public void callUnityAds(){
		ShowRewardedAd(1);

    }

    public static void ShowRewardedAd(int Zone)
	{
		print ("Here");
				if(Zone == 0) {

			        //Zona de video recompensado pela unity
			        string zoneId = "defaultZone";
			        if (string.IsNullOrEmpty(zoneId))
			            zoneId = null;

			        ShowOptions options = new ShowOptions();
			        options.pause = true;
				   	options.resultCallback = Resultado1;


					// When the zone is not ready, nothing is shown and no reward follows, although
					// the caller's counter has already been reset.
					if (Advertisement.isReady(zoneId)){
						Advertisement.Show (zoneId, options);//Mostra com o result
					}else if(!Advertisement.isReady(zoneId))
					{
					}
				}
				//zona de video recompensado unity ++++++++++++++++++++++++++++++++++++
				else if(Zone == 1) {

			        string zoneId = "rewardedVideoZone";
			        if (string.IsNullOrEmpty(zoneId))
			            zoneId = null;

			        ShowOptions options = new ShowOptions();
			        options.pause = true;
				   	options.resultCallback = Resultado1;


					if (Advertisement.isReady(zoneId)){
						Advertisement.Show (zoneId,options);//Mostra com o result
					}else if(!Advertisement.isReady(zoneId))
					{
					}
				}

	}
	/// <summary>
	/// Both zones use this callback, so any finished video earns the 100 coins; skipped or failed
	/// ones are only logged.
	/// </summary>
	public static void Resultado1(ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			addCoin = true;
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}
