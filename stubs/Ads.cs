// Stand-in for the ad networks' manager (AdMob, Chartboost, AppLovin, StartApp): an ad service is
// not rebuilt. Each call writes a line naming the network and what was asked.
using UnityEngine;

public class UIManager
{
    public static UIManager instance = new UIManager();

    public void ShowAdmobInterstitial() { Debug.Log("Ads: AdMob shows an interstitial"); }
    public void RequestInterstitial() { Debug.Log("Ads: AdMob requests an interstitial"); }
    public void ShowChartboost() { Debug.Log("Ads: Chartboost shows an interstitial"); }
    public void ShowApplovin() { Debug.Log("Ads: AppLovin shows an interstitial"); }
    public void showStartapp() { Debug.Log("Ads: StartApp shows an interstitial"); }
}
