using Tool.Utils.Sign;
using UniRx;

/// <summary>
/// The seven-day sign-in that the SignIn_Item views follow (order mode of Tool.Utils.Sign.SignIn).
/// </summary>
public class SignInItemMgr
{
    private static SignInItemMgr mInstance;
    public static SignInItemMgr Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SignInItemMgr();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Index of the clicked item (0: none yet).
    /// </summary>
    public ReactiveProperty<int> ClickIndex = new ReactiveProperty<int>();
    public ReactiveProperty<bool> TodayIsHadSign = new ReactiveProperty<bool>();
    /// <summary>
    /// Set true when today's sign-in is made, so the items can give today's reward.
    /// </summary>
    public ReactiveProperty<bool> IsShowSignReward = new ReactiveProperty<bool>();
    /// <summary>
    /// Today's day in the cycle, 1 to 7.
    /// </summary>
    public int TodaySignIndex;

    private readonly SignIn mSignIn = new SignIn(false, 7);

    public SignInItemMgr()
    {
        mSignIn.StartSignIn();
        Refresh();
    }

    /// <summary>
    /// Signs today in; false when today is already signed.
    /// </summary>
    public bool SignToday()
    {
        Refresh();
        if (TodayIsHadSign.Value)
        {
            return false;
        }
        mSignIn.AddSignIn(GameClock.GetGameTime);
        Refresh();
        // Dropped and raised again, so a sign-in on a later day shows its reward too.
        IsShowSignReward.Value = false;
        IsShowSignReward.Value = true;
        return true;
    }

    void Refresh()
    {
        SignInfo info = mSignIn.GetSignInfo_order();
        // The index is set first: the items read it when TodayIsHadSign changes.
        TodaySignIndex = info.SigninIndex;
        TodayIsHadSign.Value = info.IsHadSingin;
    }
}
