/*
 * Offers a timed bonus of red-packet coins, claimed once directly or tripled after a rewarded
 * video. Show runs Init before base.Show, so the amount is set and the single-claim button hidden
 * before the panel appears; that button returns after a 2.0 timer task. Every claim path closes
 * through Hide, which first calls BattleManger's IninDownTime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LimitPanel : UIBase
{
    public Text hbNum;
    public Text moneyType;
    public Button threeBtn;
    public Button getBtn;

    public int hbCoin;
    // Start is called before the first frame update
    void Start()
    {
        threeBtn.onClick.AddListener(GetThreeAward);
        getBtn.onClick.AddListener(GetAward);
        UIManager.Instance.ButtonAddSound(transform);
    }

    private void GetAward()
    {
        //领取单倍
        AdControl.Instance.Parameter("xchb_half");
        GameData.Instance.AddHbCoin(hbCoin);
        Hide();
        AdControl.Instance.UMStatistics("timelimit_single", GameData.Instance.PlayerInfo.Level.ToString());
    }

    //观看视频获取三倍奖励
    private void GetThreeAward()
    {
        AdControl.Instance.ShowRwAd("xshb_video", () =>
        {
            // The tripled amount, 400 × 3 = 1200, is handed to PopupPanel through its static field
            // before that popup is shown; unlike GetAward, this path does not call AddHbCoin here.
            PopupPanel.hbCoin = hbCoin * 3;
            UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.gethbCoinPop);
            Hide();
            AdControl.Instance.UMStatistics("timelimit_extra",
                GameData.Instance.PlayerInfo.Level.ToString());
        });
    }
    

    public void Init()
    {
        getBtn.gameObject.SetActive(false);

        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            //执行 执行时间 间隔 是否循环 时间单位
            getBtn.gameObject.SetActive(true);
        }, 2.0f, 1, false, PETimeUnity.Second);
        RandomHB();
        hbNum.text = hbCoin.ToString();
    }


    // Update is called once per frame
    void Update()
    {
    }


    public override void Show()
    {
        Init();
        base.Show();
    }

    public override void Hide()
    {
        MonoSingleton<BattleManger>.Instance.IninDownTime();
        base.Hide();
    }


    //随机红包
    public void RandomHB()
    {
        // The amount is fixed at 400; Init then writes it into hbNum.
        int i = 400;
        hbCoin = i;
    }
}
