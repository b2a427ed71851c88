// Stand-in for the AdMob ad service: it shows nothing and counts what was asked, so a run can show it.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int bannersRequested, interstitialsRequested, interstitialsShown;

    public void RequestBanner() => bannersRequested++;
    public void RequestInterstitial() => interstitialsRequested++;
    public void ShowInterstitial() => interstitialsShown++;
}
