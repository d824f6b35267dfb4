using System;
using Services;

/// <summary>
/// The game's front for ads and statistics: ads go through the ad network, events through Umeng.
/// </summary>
public class AdControl : ControlsBase<AdControl>
{
    /// <summary>
    /// Plays a rewarded video; done runs only when it was watched, fail (may be null) when it
    /// could not be shown.
    /// </summary>
    public void ShowRwAd(string placement, Action done, Action fail = null)
    {
        AdNetwork.ShowRewardedVideo(placement, done, fail);
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    public void ShowIntAd(string placement)
    {
        AdNetwork.ShowInterstitial(placement);
    }

    /// <summary>
    /// The interstitial shown at a placement where the player passes up an optional reward, e.g.
    /// "qd_half" when the sign-in panel is closed.
    /// </summary>
    public void Parameter(string placement)
    {
        AdNetwork.ShowInterstitial(placement);
    }

    /// <summary>
    /// 模拟开屏: the splash shown on a first launch.
    /// </summary>
    public void MoNiKiaping()
    {
        AdNetwork.ShowSplash(true);
    }

    public void ShowSplash()
    {
        AdNetwork.ShowSplash();
    }

    public void ShowBanner()
    {
        AdNetwork.ShowBanner();
    }

    public void HideBanner()
    {
        AdNetwork.HideBanner();
    }

    /// <summary>
    /// 信息流广告; shown (may be null) runs once the ad is on screen.
    /// </summary>
    public void ShowMessageAdWithDP(string placement, Action shown)
    {
        AdNetwork.ShowNative(placement, shown);
    }

    public void HideMessageAd()
    {
        AdNetwork.HideNative();
    }

    /// <summary>
    /// 统计事件; label may be null.
    /// </summary>
    public void UMStatistics(string eventId, string label)
    {
        Umeng.Event(eventId, label);
    }
}
