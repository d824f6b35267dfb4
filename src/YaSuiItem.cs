/*
 * Shows one withdrawal slot whose progress lives in PlayerInfo.yasuiDates at ysIndex. InitItem
 * binds the slot and sets the bar and button: enabled at full progress, hidden once claimed,
 * disabled otherwise. AddPro raises progress by the slot's configured step, reports and saves it,
 * animates the bar and re-runs InitItem when it fills. Pressing the button requests a withdrawal,
 * and a successful callback marks the slot claimed, refreshes it and saves. InitItem must run
 * first, because data is only assigned there.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class YaSuiItem : MonoBehaviour
{
    public int ysIndex;
    public Text cashText;//现金额
    public Image proImg;
    public Text proText;//进度
    public Button cashBtn;//提现按钮
    /// <summary>
    /// Reference to the saved player state; all progress writes go through it.
    /// </summary>
    PlayerInfo data;
    // Start is called before the first frame update
    void Start()
    {
        cashBtn.onClick.AddListener(CashMoney);

    }


    void GetFillAward()
    {

    }

    /// <summary>
    /// 领红包
    /// </summary>
    public void CashMoney()
    {
        // Only slots 0 and 1 can withdraw; any higher index just shows a tip.
        if (ysIndex > 1)
        {
            MonoSingleton<BattleManger>.Instance.ShowTip("今日名额已用完,请明日再试");
            return;
        }
        // Slot indexes map to 1-based keys, e.g. ysIndex 0 sends YS1.
        WeChatContral.Instance.Withdraw("YS" + (ysIndex + 1), CashCallBack);
        GameData.Instance.SaveMai("luckym_get", StaticData.Instance.GetYSConfig(ysIndex) + "_" + GameData.Instance.PlayerInfo.Level.ToString());

    }
    public void CashCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            MonoSingleton<BattleManger>.Instance.ShowTip("提现成功");
            // Only a successful result marks the slot claimed; a failure leaves it claimable.
            data.yasuiDates[ysIndex].isGetAward = true;
            InitItem(ysIndex);
            GameData.Instance.Save();
        }
    }
    public void InitText(int i)
    {
        cashText.text = StaticData.Instance.GetYSConfig(i).MoneyNum + "元";
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void InitItem(int i)
    {
        ysIndex = i;
        data = GameData.Instance.PlayerInfo;
        
        proImg.fillAmount = data.yasuiDates[ysIndex].fill;
        proText.text = (data.yasuiDates[ysIndex].fill * 100).ToString("f0") + "%";
        if (CanCash(i))
        {
            // Writes 1 back into the data, so an overshoot such as 1.05 is clamped to 1.
            proImg.fillAmount = data.yasuiDates[ysIndex].fill = 1;
            proText.text = 100 + "%";
            cashBtn.interactable = true;
            GameData.Instance.SaveMai("achieve_luckym",StaticData.Instance.GetYSConfig(ysIndex)+ "_" + GameData.Instance.PlayerInfo.Level.ToString());
        }

        else if(data.yasuiDates[i].isGetAward)
        {
            cashBtn.gameObject.SetActive(false);
        }
        else
        {
            cashBtn.interactable = false;
        }
    }
     
    /// <summary>
    /// 看广告加进度部分
    /// </summary>
    public void AddPro()
    {
        // Adds nothing to a slot that is claimed or already full.
        if (data.yasuiDates[ysIndex].isGetAward || data.yasuiDates[ysIndex].fill >= 1)
            return;
            float nowPro = data.yasuiDates[ysIndex].fill;
            float fillRange = StaticData.Instance.GetYSConfig(ysIndex).AddFill;
            // While bonus uses remain, one is spent and the step is multiplied: AddFill 0.1 with
            // ManeyTimes 3 moves 0.5 to 0.8 and drops multipleTimes from 2 to 1.
            if (data.yasuiDates[ysIndex].multipleTimes > 0 && StaticData.Instance.GetYSConfig(ysIndex).ManeyTimes > 0)
            {
                data.yasuiDates[ysIndex].multipleTimes--;
                fillRange *= StaticData.Instance.GetYSConfig(ysIndex).ManeyTimes;
            }

            data.yasuiDates[ysIndex].fill += fillRange;
            WeChatContral.Instance.PushCoins(0, "YS" + (ysIndex + 1).ToString(), data.yasuiDates[ysIndex].fill);
            GameData.Instance.Save();
             // Animates a local copy from the old to the new value after a 0.25 second delay; the
             // stored value is already updated.
             DOTween.To(() => nowPro, x => nowPro = x, data.yasuiDates[ysIndex].fill, 0.5f).SetDelay(0.25f).OnUpdate(() =>
             {
                 proImg.fillAmount = nowPro;
                 proText.text = (nowPro * 100).ToString("f0") + "%";
                 // Caps the display at 100% when the sum goes past 1.
                 if (nowPro >= 1)
                 {
                     proImg.fillAmount = 1;
                     proText.text = 100 + "%";
                 }
             }).OnComplete(() =>
             {
                 // Re-initializing at full progress enables the withdraw button.
                 if (data.yasuiDates[ysIndex].fill >= 1)
                 {
                     InitItem(ysIndex);
                 }

             });
    }

    public bool CanCash(int i)
    {
        // A slot that is full but already claimed returns false.
        if (data.yasuiDates[i].fill >= 1 && !data.yasuiDates[i].isGetAward)
            return true;
        return false;
    }


    public void RandomHBfill()
    {
        
    }
}
