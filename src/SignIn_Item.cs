/*
 * Shows one day in a sign-in row: tapping selects this day through the shared ClickIndex, and the
 * item follows SignInItemMgr to show selected or not, signed or not, and to pass today's index to
 * TodayReward. The State_ methods and TodayReward are hooks for subclasses; the base versions only
 * log or do nothing.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class SignIn_Item : MonoBehaviour
{
    public int Index = 0;

    public Button ClickBtn;

    public Text IndexText;
    private void Start()
    {
        ClickBtn.onClick.AddListener(() => {SignInItemMgr.Instance.ClickIndex.Value = Index; });
        // AddTo(this) ends each subscription when this object is destroyed.
        SignInItemMgr.Instance.ClickIndex.Subscribe(value =>
        {
            if (value == Index) State_Click();
            else State_NoClick();
        }).AddTo(this);
        SignInItemMgr.Instance.TodayIsHadSign.Subscribe(isHadSignin =>
        {
            int todaySignInIndex = SignInItemMgr.Instance.TodaySignIndex;
            // Days before today show as signed, today follows the flag and later days stay
            // unsigned, e.g. TodaySignIndex 3 marks items 1 and 2 signed.
            if (Index< todaySignInIndex)
            {//查看是否小于今日
                State_HadSignin();
            }
            else if (Index == todaySignInIndex)
            {
                if (isHadSignin) State_HadSignin();
                else State_NoSignin();
            }
            else
            {
                State_NoSignin();
            }
        }).AddTo(this);
        SignInItemMgr.Instance.IsShowSignReward.Subscribe(value => 
        {
            Debug.LogError(value);
            if (value)
            {
                // Every item gets today's index rather than its own, so an override compares it
                // with Index.
                TodayReward(SignInItemMgr.Instance.TodaySignIndex);
            }
        }).AddTo(this);
        MStart();
    }

    public virtual void MStart() 
    {
        if (IndexText!=null)
        {
            IndexText.text = string.Format("第{0}天", Index);
        }
    }

    public virtual void State_NoSignin() 
    {
        Debug.LogError(string.Format("第{0}天:未签到", Index));
    }
    public virtual void State_HadSignin() 
    {
        Debug.LogError(string.Format("第{0}天:已签到", Index));
    }

    public virtual void State_Click() 
    {
    }
    public virtual void State_NoClick() 
    {

    }

    public virtual void TodayReward(int signIndex)
    {
    }
}
