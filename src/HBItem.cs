/*
 * Shows one withdrawal tier: its progress bar, amount label and withdraw button. RefreshHB binds
 * the item to a tier index and to the player data, and must run before the button is used, since
 * CashMoney and CanCash read both. A withdrawal goes through the WeChat wrapper and, on success,
 * deducts the coins once, marks the tier taken, refreshes ProgressPanel and saves.
 */
using UnityEngine;
using UnityEngine.UI;


public class HBItem : MonoBehaviour
{
    private int hbIndex;

    public Image progress;

    public Text progressText;
    public Text hbmoneyText;

    public Button cashBtn;

    public PlayerInfo data;
    public Image newPeopleImg;

    // Start is called before the first frame update
    void Start()
    {
        cashBtn.onClick.AddListener(CashMoney);
    }

    private void CashMoney()
    {
        // Tiers above index 2 are refused with the daily-quota tip before any login or balance
        // check.
        if (hbIndex > 2)
        {
            MonoSingleton<BattleManger>.Instance.ShowTip("今日名额已用完,请明日再试");
            return;
        }

        Debug.Log("CanCash(hbIndex)" + CanCash(hbIndex) + "data.hbCoin(hbIndex)" + data.hbCoin +
                  GameData.Instance.GetHBLines(hbIndex) * 10000);


        //如果啥都不是
        if (MonoSingleton<BattleManger>.Instance.defaulNike == "你的名字")
        {
            //调用微信登陆
            WeChatContral.Instance.Login();
        }
        else
        {
            // The placeholder nickname check above sends the player to WeChat login instead. The
            // balance threshold is the tier amount times 10000 minus one, so an amount of 1 needs
            // at least 9999 coins.
            if (CanCash(hbIndex) && data.hbCoin >= GameData.Instance.GetHBLines(hbIndex) * 10000 - 1)
            {
                WeChatContral.Instance.Withdraw("HB" + GameData.Instance.GetHBID(hbIndex), CashCallBack);
                GameData.Instance.SaveMai("withdraw", GameData.Instance.GetHBLines(hbIndex).ToString());
            }
            else
            {
                MonoSingleton<BattleManger>.Instance.ShowTip("红包币不足");
            }
        }
    }

    void CashCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            MonoSingleton<BattleManger>.Instance.ShowTip("提现成功");
            // isGetHBCoin guards the deduction so a repeated success callback subtracts the coins
            // only once; the cast truncates the product to int.
            if (!data.hBDatas[hbIndex].isGetHBCoin)
            {
                data.hBDatas[hbIndex].isGetHBCoin = true;
                data.hbCoin -= (int) (GameData.Instance.GetHBLines(hbIndex) * 10000);
            }

            data.hBDatas[hbIndex].isGet = true;
            RefreshHB(hbIndex);
            UIManager.Instance.GetBase<ProgressPanel>().Refresh();
            GameData.Instance.Save();
            //第一次领完之后，引导关掉这个面板
            if (!GameData.Instance.PlayerInfo.isEndNewPeopleGuide)
            {
                UIManager.Instance.GetBase<UIGuidePanel>().ShowGuideView(
                    UIManager.Instance.GetBase<ProgressPanel>().closeBtn.GetComponent<RectTransform>(), "现在返回游戏界面继续游戏吧",
                    new Vector2(0f, 400f));
                UIManager.Instance.GetBase<UIGuidePanel>().StartFingerAnim(
                    UIManager.Instance.GetBase<ProgressPanel>().closeBtn.transform, default);
            }
        }
    }
    //初始化红包数额的显示
    public void InitHBText(int index)
    {
        hbmoneyText.text = GameData.Instance.GetHBLines(index) +"!";

        // Indices 0–2 get the new-player badge; these are also the only tiers CashMoney accepts.
        if (index <= 2)
        {
            newPeopleImg.gameObject.SetActive(true);
        }
    }


    public void RefreshHB(int index)
    {
        data = GameData.Instance.PlayerInfo;
        hbIndex = index;
        // curPro is on a 0–100 scale; above 99.99 the bar and label show full, so 99.995 reads
        // 100%, while CanCash still requires 100.
        if (data.hBDatas[hbIndex].curPro/100> 0.9999f)
        {
            progress.fillAmount = 1;
            progressText.text = 100 + "%";
        }
        else
        {
            progress.fillAmount = data.hBDatas[hbIndex].curPro / 100;
            progressText.text = data.hBDatas[hbIndex].curPro.ToString("F2") + "%";
        }


        // A withdrawable tier logs an achieve event on each refresh; a taken tier hides its button
        // and any other tier disables it.
        if (CanCash(hbIndex))
        {
            cashBtn.interactable = true;
            GameData.Instance.SaveMai("achieve_withdraw", GameData.Instance.GetHBLines(index).ToString());
        }
        else
        {
            if (data.hBDatas[hbIndex].isGet)
            {
                cashBtn.gameObject.SetActive(false);
            }
            else
            {
                cashBtn.interactable = false;
            }
        }
    }

    public bool CanCash(int i)
    {
        if (data.hBDatas[i].curPro >= 100 && !data.hBDatas[i].isGet)
        {
            return true;
        }

        return false;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
