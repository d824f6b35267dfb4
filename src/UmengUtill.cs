using Services;

/// <summary>
/// Starts the Umeng analytics SDK.
/// </summary>
public class UmengUtill : Util.Singleton<UmengUtill>
{
    protected override void Init()
    {
    }

    /// <summary>
    /// 初始化友盟, once when the static data is first set up.
    /// </summary>
    public void ForChu()
    {
        Umeng.Start();
    }
}
