/*
 * Lucky-wheel page. Show starts a once-per-second GameData.CheckData call and resets the wheel and
 * buttons, and Hide cancels that repeat. A spin starts from the begin button or after a rewarded
 * ad. It spends one turntable count, increments the spin index, picks a slot, and rotates the
 * wheel to it with StartTurn. Half a second after the rotation ends, OnTOver grants the prize for
 * the chosen slot and calls InitPage to refresh the buttons. All three buttons stay disabled
 * during the spin, so no second spin or exit can start in the meantime.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 转盘界面
/// </summary>
public class TurntablePage : UIBase
{
    public Button adGetBtn;
    public RectTransform turntable;
    public Button btnBack;
    public Button btnBegin;
    public Text lastTurntableText;
    public float hbFill;

    public GameObject lastTimesOBJ;
    public Text lastTimes;

    /// <summary>
    /// The chosen slot, shared by RandomNum, the StartTurn target and ChooseSelect. It has to stay
    /// unchanged from spin start until OnTOver.
    /// </summary>
    private int selectNum;

    public void Awake()
    {
        btnBack.onClick.AddListener(() =>
        {
            AdControl.Instance.Parameter("luckyzp_half");
            Hide();
        });
        btnBegin.onClick.AddListener(StartBtnOnClick);
        adGetBtn.onClick.AddListener(GetTurntable);
    }

    void Start()
    {
        UIManager.Instance.ButtonAddSound(transform);
    }

    public override void Hide()
    {
        // Invoke and CancelInvoke find CheckData by its name string, so renaming that method
        // silently breaks both calls.
        CancelInvoke("CheckData");
        base.Hide();
    }

    public override void Show()
    {
        InvokeRepeating("CheckData", 0, 1);
        InitPage();
        base.Show();
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public void InitPage()
    {
        btnBack.interactable = true;
        btnBegin.interactable = true;
        adGetBtn.interactable = true;
        turntable.eulerAngles = Vector3.zero;
        lastTurntableText.text = GameData.Instance.PlayerInfo.TurntableNum + "";
        Debug.Log("剩余抽奖次数" + GameData.Instance.PlayerInfo.TurntableNum);
        // With 10 or more counts the free begin button shows. With 9 or fewer the ad button shows
        // instead, and it is disabled at 0. For example, 12 gives the begin button, 5 an enabled
        // ad button, and 0 a disabled one.
        if (GameData.Instance.PlayerInfo.TurntableNum <= 9)
        {
            btnBegin.gameObject.SetActive(false);
            adGetBtn.gameObject.SetActive(true);
            if (GameData.Instance.PlayerInfo.TurntableNum == 0)
            {
                adGetBtn.interactable = false;
            }
        }
        else
        {
            btnBegin.gameObject.SetActive(true);
            adGetBtn.gameObject.SetActive(false);
            adGetBtn.interactable = true;
        }
    }

    public void StartBtnOnClick()
    {
        AdControl.Instance.UMStatistics("lottery_join", null);

        StartTurntable(1);
    }

    public void OnDoubleClick()
    {
    
    }

    public void GetTurntable()
    {
       
        //看广告
        AdControl.Instance.ShowRwAd("luckyzp_video", GetTurntableOK);
    }

    public void GetTurntableOK()
    {
        StartTurntable(2);

        AdControl.Instance.UMStatistics("lottery_video", null);
    }

    /// <summary>
    /// 抽奖
    /// </summary>
    public void StartTurntable(int num)
    {
        selectNum = 0;
        btnBack.interactable = false;
        btnBegin.interactable = false;
        adGetBtn.interactable = false;
        // The count is spent and the index increased before the roll, so RandomNum sees this
        // spin's incremented TurntableIndex.
        GameData.Instance.UseTurntableNum(1);
        GameData.Instance.AddTurnTableIndex(1);
        // RandomNum writes selectNum, which StartTurn then uses as its target.
        RandomNum();
        turntable.StartTurn(0, 2, true, selectNum, () =>
        {
            // OnTOver is also called by name, half a second after the rotation callback.
            Invoke("OnTOver", .5f);
        });
    }

    /// <summary>
    /// 随即生成选择
    /// </summary>
    private int RandomNum()
    {

        // When TurntableIndex is 25 after this spin's increment, slot 1 is forced and no roll is
        // made.
        if (GameData.Instance.PlayerInfo.TurntableIndex==25)
        {
         return selectNum = 1;

        }

        // r is uniform over 0–99. Slot 0 covers 0–14 (15%), slot 1 covers 15–19 (5%), slot 2
        // covers 20–49 (30%), slot 3 covers 50–64 (15%), and slot 4 covers 65–99 (35%). For
        // example, r = 57 gives slot 3.
        int r = UnityEngine.Random.Range(0, 100);
        if (r < 15)
        {
            selectNum = 0;
        }
        else if (r < 20)
        {
            selectNum = 1;
        }
        else if (r < 50)
        {
            selectNum = 2;
        }
        else if (r < 65)
        {
            selectNum = 3;
        }
        else if (r < 95)
        {
            selectNum = 4;
        }
        else if (r < 100)
        {
            selectNum = 4;
        }

        return selectNum;

    }

    /// <summary>
    /// 转盘转动结束执行
    /// </summary>
    public void OnTOver()
    {
        Debug.Log("OnTOver");
        ChooseSelect();
        InitPage();
    }

    /// <summary>
    /// 发放抽中的奖励
    /// </summary>
    private void ChooseSelect()
    {

        // Slots 0 and 3 grant 1.5 times a random fill, so a roll of 2.0 sets hbFill3 to 3.0. Slots
        // 2 and 4 grant the plain value. Slots 1 and 5 open the prize-code popup with label "转盘"
        // and count 2.
        switch (selectNum)
        {
            case 0:
                hbFill = GameData.Instance.RandomVDHB();
                PopupPanel.hbFill3 = hbFill * 1.5f;
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getFillPop);

                Debug.Log("超级红包");
                break;
            case 1:
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.awardPaperPop, "转盘", 2, "iphone");

                Debug.Log("iphone12 pro max 抽奖码x2");
                break;
            case 2:
                hbFill = GameData.Instance.RandomVDHB();
                PopupPanel.hbFill3 = hbFill;
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getFillPop);
                Debug.Log("随机红包");
                break;
            case 3:
                hbFill = GameData.Instance.RandomVDHB();
                PopupPanel.hbFill3 = hbFill * 1.5f;
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getFillPop);
                Debug.Log("超级红包");
                break;
            case 4:
                hbFill = GameData.Instance.RandomVDHB();
                PopupPanel.hbFill3 = hbFill;
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getFillPop);
                Debug.Log("随机红包");
                break;
            case 5:
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.awardPaperPop, "转盘", 2, "huaWei");

                Debug.Log("华为Mate30 抽奖码x2");
                break;
        }
    }

    //每秒一次 检查时间段
    public void CheckData()
    {
        // Runs every second while the page is shown, started in Show and cancelled in Hide.
        GameData.Instance.CheckData();
    }
}
