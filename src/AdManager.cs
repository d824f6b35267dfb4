using UnityEngine;
public class AdManager : Util.Singleton<AdManager>
{
    public delegate void Callback();

    protected override void Init()
    {
    }

    public void initSdk()
    {
        // Starts the ad service first, then the social service, each through its own shared
        // instance.
        Util.Singleton<AdmManager>.Instance.initAdm();
        Util.Singleton<FbManager>.Instance.initFb();
    }

#region android
    /// <summary>
    /// Takes four values but stores nothing, so calling it has no effect.
    /// </summary>
    void addAdInfo(int val, int tp,int uiTp,string para)
    {
    }
#endregion

#region ios
    public void catchAd()
    {
    }

    /// <summary>
    /// 是否有准备好的激励视频
    /// </summary>
    /// <returns></returns>
    public bool isReadyRwAd()
    {
        // Always false, so callers never see a rewarded video as ready.
        return false;
    }

    /// <summary>
    /// 是否有准备好的插屏广告
    /// </summary>
    /// <returns></returns>
    public bool isReadyIntAd()
    {
        // Always false, so callers never see an interstitial as ready.
        return false;
    }
    /// <summary>
    /// Banner广告
    /// </summary>
    public void showBannerAd()
    {
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    /// <param name="succ"></param>
    /// <param name="fail"></param>
    public void showIntAd(AndroidControl.Callback succ, AndroidControl.Callback fail)
    {
    }
    /// <summary>
    /// 激励视频接口
    /// </summary>
    /// <param name="complete"></param>
    /// <param name="close"></param>
    /// <param name="fail"></param>
    public void showRwAd(AndroidControl.Callback complete, AndroidControl.Callback close, AndroidControl.Callback fail)
    {
    }
    /// <summary>
    /// 获取banner广告
    /// </summary>
    public void catchBannerAd()
    {
    }
    /// <summary>
    /// 获取激励广告
    /// </summary>
    public void catchRwAd()
    {
    }
    /// <summary>
    /// 获取插屏
    /// </summary>
    public void catchIntAd()
    {
    }

    /// <summary>
    /// 获取banner失败
    /// </summary>
    public void catchBannerError()
    {
    }
    /// <summary>
    /// 获取插屏失败
    /// </summary>
    public void catchIntError()
    {
    }
    /// <summary>
    /// 获取视频失败
    /// </summary>
    public void catchRwError()
    {
    }
    #endregion
}
