/*
 * Static ad entry points for splash, banner, interstitial, rewarded video and cache requests;
 * every method body is empty.
 */
using UnityEngine;

public class IOSAdUtil
{
#region setAd

    public static void showSplash()
    {
    }

    public static void showBanner()
    {
    }
    public static void hideBanner()
    {
    }
    public static void showInterstitial(string positionName)
    {
    }

    public static void showRewardVideo(string positionName)
    {
    }
	
#endregion

#region requestAd
    public static void getCache()
    {
    }
#endregion
}
