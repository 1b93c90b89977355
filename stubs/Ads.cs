// Stand-ins of the game's ad glue, not the ad networks: ads are not rebuilt here. Each static instance
// is always there, and each call prints one line naming the ad.
using UnityEngine.SceneManagement;

public class AdsController
{
	public static AdsController instance = new AdsController();

	public void ShowIntertestial() { SceneManager.Say("ad: interstitial"); }

	public void ShowBannerTL() { SceneManager.Say("ad: banner top left"); }

	public void ShowBannerTR() { SceneManager.Say("ad: banner top right"); }

	public void ShowChartBoost() { SceneManager.Say("ad: chartboost"); }
}

public class UnityAdsHelper
{
	public static UnityAdsHelper instance = new UnityAdsHelper();

	public void ShowAd() { SceneManager.Say("ad: video"); }
}

public class AdmobScript
{
	public static AdmobScript instance = new AdmobScript();

	public void HideBannerView() { SceneManager.Say("ad: banner hidden"); }
}
