/*
 * Drives the cash-withdrawal panel. Showing it resets the selection to the first of three
 * withdrawal tiers, fills in the coin balance, its yuan estimate and the current grid reward, and
 * refreshes the daily sign-in state for the chosen tier. Tier buttons call MonyButton, which sets
 * moneyIndex and reruns UpdateSign. UpdateSign derives signNum and targetSignNum, which Sign and
 * CheckCanGet then read. Player progress is read from GameData.Instance.PlayerInfo when needed;
 * the panel itself keeps only moneyIndex and the values that UpdateSign derives from it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CashPanel : UIBase
{
    //上面
    [Header("UP")] public Button backBtn;

    public Button addGezi;
    public Button cashBtn;

    public Text balanceText;//余额
    public Text moneyType;
    
    //中间
    [Header("Middle")] 
    public Text hbCoin;
    public Text cashMoney;

    public Button one;
    public Button two;
    public Button three;

    public Text one100;
    public Text two300;
    public Text three500;


    //点击签到
    [Header("Down")] public Button signBtn;
    public Text signText;
    public Image signImg;
    public Transform signParent;
    public Button can;

    [Header("其他")] 
    public int signNum;//签到差额
    /// <summary>
    /// Selected tier, 1 to 3, standing for 100, 300 and 500. It is set by MonyButton and read by
    /// Sign and UpdateSign; a value outside 1 to 3 matches no case in either switch.
    /// </summary>
    public int moneyIndex;
    /// <summary>
    /// Number of sign-ins needed to unlock the current tier. UpdateSign recomputes it from the tier
    /// and that tier's unlock flag.
    /// </summary>
    public int targetSignNum;

    /// <summary>
    /// Row of cashGeZiDic for the player's geZi, assigned by Updateui. AddGezi reads AddNum and
    /// Amount from it, so Updateui must have run first, which Show ensures.
    /// </summary>
    public EasyExcelGenerated.CashGeziConfig cashGeziConfig;
    public void Start()
    {
        // The withdraw button always shows the insufficient-balance tip; no balance check runs
        // here.
        cashBtn.onClick.AddListener((() =>
        {
            BattleManger.Instance.ShowTip("余额不足,无法提现");
         }
            )
        );
        addGezi.onClick.AddListener(AddGezi);
        backBtn.onClick.AddListener(Back);
        //提现选择金额
        one.onClick.AddListener((() => { MonyButton(1); }));
        two.onClick.AddListener((() => { MonyButton(2); }));
        three.onClick.AddListener((() => { MonyButton(3); }));
        
        //签到
        signBtn.onClick.AddListener(Sign);
        can.onClick.AddListener(CheckCanGet);
    }

    /// <summary>
    /// Adds the config's AddNum, then advances only when cashGeziFill is strictly greater than
    /// Amount, so a fill equal to Amount waits for another click. Updateui then re-reads
    /// cashGeziConfig by the current geZi, so later clicks use whatever row that key now selects.
    /// </summary>
    private void AddGezi()
    {
        GameData.Instance.AddGeZiNum(cashGeziConfig.AddNum);
        if (GameData.Instance.PlayerInfo.cashGeziFill > cashGeziConfig.Amount)
        {
            GameData.Instance.AddGeZiFill();
            GameData.Instance.InitGeziNum();
        }
        Updateui();
    }

    /// <summary>
    /// signNum comes from the selected tier. With tier 1, a balance of 99999 gets the
    /// not-enough-coins tip, while 100000 or more gets the finish-the-requirements tip instead;
    /// neither branch grants anything.
    /// </summary>
    private void CheckCanGet()
    {
        if (GameData.Instance.PlayerInfo.hbCoin < signNum)
        {
            BattleManger.Instance.ShowTip("红包币不足，闯关可获得红包币！");
            return;
        }

        BattleManger.Instance.ShowTip("请先完成提现要求");
    }
    
    private void Sign()
    {
        // Compares the whole date, so the same calendar day in a different year counts as a new day.
        if (GameClock.GetGameTime.Date != GameData.Instance.PlayerInfo.cashtimeLastSign.Date)
        {
            // Each tier adds to its own counter and compares it with targetSignNum from the last
            // UpdateSign. For example, tier 1 with target 2 unlocks on the second daily sign-in,
            // and its counter is then reset through InitCashSignNum. If moneyIndex is outside 1 to
            // 3, no counter changes, yet the day is still recorded below.
            switch (moneyIndex)
            {
                case 1:
                    GameData.Instance.AddSignNum(100);
                    if (GameData.Instance.PlayerInfo.signNum100 >= targetSignNum)
                    {
                        GameData.Instance.UnlockCashAward(100);
                        GameData.Instance.InitCashSignNum(100);
                        BattleManger.Instance.ShowTip("恭喜你获得10倍提现（100元）");
                    }
                    break;
                case 2:
                    GameData.Instance.AddSignNum(300);
                    if (GameData.Instance.PlayerInfo.signNum300 >= targetSignNum)
                    {
                        GameData.Instance.UnlockCashAward(300);
                        GameData.Instance.InitCashSignNum(300);
                        BattleManger.Instance.ShowTip("恭喜你获得10倍提现（300元）");
                    }
                    break;
                case 3:
                    GameData.Instance.AddSignNum(500);
                    if (GameData.Instance.PlayerInfo.signNum500 >= targetSignNum)
                    {
                        GameData.Instance.UnlockCashAward(500);
                        GameData.Instance.InitCashSignNum(500);
                        BattleManger.Instance.ShowTip("恭喜你获得10倍提现（500元）");
                    }
                    break;
            }
            // Recording the day makes later taps on the same day hit the already-signed tip.
            // UpdateSign then rebuilds targetSignNum and the label from the updated counters.
            GameData.Instance.SaveCashSign(DateTime.Now);
            UpdateSign();
        }
        else
        {
            BattleManger.Instance.ShowTip("今日已签到,请明日再签到");
        }
        
    }

    /// <summary>
    /// Each tier's coin threshold equals its base yuan amount at the 0.0001 rate used in Updateui,
    /// e.g. 100000 × 0.0001 = 10 for the 10-yuan label. The target count rises once the tier is
    /// unlocked: 2 to 10, 5 to 20 and 7 to 30.
    /// </summary>
    public void UpdateSign()
    {

        switch (moneyIndex)
        {
            case 1:
                signNum = 100000;
                targetSignNum = 2;
                if (GameData.Instance.PlayerInfo.isUnlock100)
                {
                    targetSignNum = 10;
                }

                signText.text =string.Format("签到{0}次，已签到{1}/{2}次", targetSignNum,
                    GameData.Instance.PlayerInfo.signNum100, targetSignNum);
                break;
            case 2:
                signNum = 300000;
                targetSignNum = 5;
                if (GameData.Instance.PlayerInfo.isUnlock300)
                {
                    targetSignNum = 20;
                }

                signText.text =string.Format("签到{0}次，已签到{1}/{2}次", targetSignNum,
                    GameData.Instance.PlayerInfo.signNum300, targetSignNum);
                break;
            case 3:
                signNum = 500000;
                targetSignNum = 7;
                if (GameData.Instance.PlayerInfo.isUnlock500)
                {
                    targetSignNum = 30;
                }

                signText.text =string.Format("签到{0}次，已签到{1}/{2}次", targetSignNum,
                    GameData.Instance.PlayerInfo.signNum500, targetSignNum);
                break;
        }

        // The sign-in row is shown only when the balance reaches signNum, e.g. 300000 coins or
        // more for tier 2.
        signParent.gameObject.SetActive(GameData.Instance.PlayerInfo.hbCoin >=signNum );

        // Unlocked tiers show ten times their base amount on their buttons.
        one100.text = GameData.Instance.PlayerInfo.isUnlock100 ? "提现100元" : "提现10元";
        two300.text = GameData.Instance.PlayerInfo.isUnlock300 ? "提现300元" : "提现30元";
        three500.text = GameData.Instance.PlayerInfo.isUnlock500 ? "提现500元" : "提现50元";


    }

    public void Back()
    {
        ClosePanel();
    }

    public override void Show()
    {
        // Texts are refreshed before base.Show runs.
        UpdateUI();
        base.Show();
    }

    /// <summary>
    /// Every opening returns the selection to tier 1, whatever was chosen before, then refreshes
    /// the balance texts and the sign-in state.
    /// </summary>
    public void UpdateUI()
    {
        MonyButton(1);
        moneyIndex = 1;
        Updateui();
        UpdateSign();
    }

    private void Updateui()
    {
        hbCoin.text = GameData.Instance.PlayerInfo.hbCoin.ToString();
        // Coins convert at 0.0001 yuan each and are rounded to two places, e.g. 123456 coins gives
        // ≈12.35元.
        cashMoney.text =string.Format("≈{0}元",(GameData.Instance.PlayerInfo.hbCoin*0.0001).ToString("f2"));
        // The indexer throws KeyNotFoundException if the player's geZi has no row in the table.
        cashGeziConfig = StaticData.Instance.cashGeZiDic[GameData.Instance.PlayerInfo.geZi];
        moneyType.text =string.Format("{0}元",cashGeziConfig.CashNum.ToString());
    }

    /// <summary>
    /// Child 1 is hidden only on the chosen button and shown on the other two; children 0 and 2 of
    /// one are set active in every case. An argument outside 1 to 3 changes neither the children
    /// nor moneyIndex, but UpdateSign still reruns.
    /// </summary>
    public void MonyButton(int num)
    {
        switch (num)
        {
            case 1:
                one.transform.GetChild(0).gameObject.SetActive(true);
                one.transform.GetChild(1).gameObject.SetActive(false);
                one.transform.GetChild(2).gameObject.SetActive(true);
                three.transform.GetChild(1).gameObject.SetActive(true);
                two.transform.GetChild(1).gameObject.SetActive(true);
                moneyIndex = 1;
                break;
            case 2:
                two.transform.GetChild(1).gameObject.SetActive(false);
                one.transform.GetChild(0).gameObject.SetActive(true);
                one.transform.GetChild(1).gameObject.SetActive(true);
                one.transform.GetChild(2).gameObject.SetActive(true);
                three.transform.GetChild(1).gameObject.SetActive(true);
                moneyIndex = 2;
                break;
            case 3:
                three.transform.GetChild(1).gameObject.SetActive(false);
                one.transform.GetChild(0).gameObject.SetActive(true);
                one.transform.GetChild(1).gameObject.SetActive(true);
                one.transform.GetChild(2).gameObject.SetActive(true);
                two.transform.GetChild(1).gameObject.SetActive(true);
                moneyIndex = 3;
                break;
        }

        UpdateSign();
    }

    /// <summary>
    /// Back and ClosePanel both end in Hide, which defers entirely to UIBase.
    /// </summary>
    public void ClosePanel()
    {
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
