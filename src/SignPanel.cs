/*
 * Runs a seven-day sign-in panel whose day index wraps from 6 back to 0. Init reads the saved
 * index and last sign time to mark past days, set today's button, and disable signing if a sign-in
 * already happened today. Sign plays a rewarded ad, and its callback advances and saves the index
 * and time. The callback then opens PopupPanel with lottery tickets when the advanced index is 2,
 * 4 or 6, or with random red-packet progress otherwise.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SignPanel : UIBase
{
    /// <summary>
    /// Copy of the saved day index, taken in Init. Sign doesn't update it, so ShowGet uses the
    /// value from before the sign-in.
    /// </summary>
    public int index;
    public float hbFill;
    public Button backBtn;
    public Button btnSign, btnSignDouble;
    public List<Button> btnsSign;
    public List<Transform> tfsGet;
    public List<Transform> tfsSelecter;
    public Sprite sprit1, sprit2;
    public bool isShow;

    private void Start()
    {
        backBtn.onClick.AddListener(() =>
        {
            // Logs the back-button parameter before hiding.
            ControlsBase<AdControl>.Instance.Parameter("qd_half");
            Hide();
        });
        btnSign.onClick.AddListener(Sign);
        // Every day button runs the same Sign, so the day that gets signed comes from the saved
        // index, not from which button was pressed.
        foreach (Button b in btnsSign)
        {
            b.onClick.AddListener(Sign);
        }
        UIManager.Instance.ButtonAddSound(transform);
    }

    public override void Show()
    {
        Init();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
    #region 初始化
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        this.index = Singleton2<GameData>.Instance.PlayerInfo.indexSign;
        Debug.Log("第" + this.index + "次");
        SetGet();
        SetSelecter();
        SetButton();
        // Comparing the whole date means a sign-in on the same calendar day of an earlier year
        // counts as a new day.
        btnSign.interactable = DateTime.Now.Date == Singleton2<GameData>.Instance.PlayerInfo.timeLastSign.Date ? false : true;
    }

    #endregion

    /// <summary>
    /// 签到
    /// </summary>
    public void Sign()
    {
        // Repeats the btnSign check because the day buttons call Sign directly.
        if (DateTime.Now.Date == Singleton2<GameData>.Instance.PlayerInfo.timeLastSign.Date)
        {
            return;
        }
        Singleton2<GameData>.Instance.SaveMai("achieve_daily", Singleton2<GameData>.Instance.PlayerInfo.indexSign.ToString());
        // Everything after this runs inside the ad callback, so the index and sign time are saved
        // only when that callback is invoked.
        ControlsBase<AdControl>.Instance.ShowRwAd("qd_video", () =>
        {
            Debug.Log("第" + (Singleton2<GameData>.Instance.PlayerInfo.indexSign + 1) + "天");

            // Today's selecter is hidden using the index before it advances.
            tfsSelecter[Singleton2<GameData>.Instance.PlayerInfo.indexSign].gameObject.SetActive(false);
            // Keeps the index within 0–6: 3 becomes 4, and 6 becomes 0.
            Singleton2<GameData>.Instance.PlayerInfo.indexSign = Singleton2<GameData>.Instance.PlayerInfo.indexSign == 6 ? 0 : Singleton2<GameData>.Instance.PlayerInfo.indexSign += 1;
            Singleton2<GameData>.Instance.Save();
            Singleton2<GameData>.Instance.SaveTimeLastSign(DateTime.Now);
            // ShowGet uses the unchanged field index, so signing from index 2 reveals the marks
            // for 0, 1 and 2.
            ShowGet();
            // Switches on the advanced index. Signing from index 1 reaches 2 and gives 2 "huaWei"
            // tickets; signing from 6 reaches 0 and falls to default.
            switch (Singleton2<GameData>.Instance.PlayerInfo.indexSign) 
            {
                case 2:
                    Debug.Log("获得华为mate30抽奖码x2");
                    UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.awardPaperPop, "签到", 2, "huaWei");
                    break;
                case 4:
                    UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.awardPaperPop, "签到", 3, "iphone");
                    Debug.Log("获得Iphone抽奖码x3");
                    break;
                case 6:
                    UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.awardPaperPop, "签到", 6, "iphone");
                    Debug.Log("获得Iphone抽奖码x6");
                    break;
                default:
                    // Must run before the popup opens, because UpdateGetFillPop reads
                    // PopupPanel.hbFill3.
                    RandomHB();
                    PopupPanel.closeType = 2;
                    UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getFillPop);
                    Debug.Log("获得红包进度");
                    break;
            }
            // Re-checks against the new sign time, which disables the button for the rest of the
            // day.
            btnSign.interactable = DateTime.Now.Date == Singleton2<GameData>.Instance.PlayerInfo.timeLastSign.Date ? false : true;
            Singleton2<GameData>.Instance.SaveMai("daily_get", Singleton2<GameData>.Instance.PlayerInfo.indexSign.ToString());
        }, null);


    }
    #region 显示当前签到信息
    public void SetSelecter()
    {
        if (DateTime.Now.Date == Singleton2<GameData>.Instance.PlayerInfo.timeLastSign.Date)
        {
            return;
        }
        for (int i = 0; i < tfsSelecter.Count; i++)
        {
            // Gives today's button, the one at index, the sprit1 image; skipped once today's
            // sign-in is done.
            btnsSign[this.index].transform.GetChild(0).GetComponent<Image>().sprite = sprit1;
        }
    }

    public void SetGet()
    {
        for (int i = 0; i < tfsGet.Count; i++)
        {
            // Resets every day button to sprit2 first, so only SetSelecter's later change marks
            // today.
            btnsSign[i].transform.GetChild(0).GetComponent<Image>().sprite = sprit2;
            // Shows marks for the days before index, so index 3 shows 0, 1 and 2.
            tfsGet[i].gameObject.SetActive(i < index);
        }
    }

    private void SetButton()
    {
        for (int i = 0; i < btnsSign.Count; i++)
        {
            // Only the button for today's index can be clicked.
            btnsSign[i].interactable = i == index;
        }
    }

    public void ShowGet()
    {
        for (int i = 0; i < tfsGet.Count; i++)
        {
            tfsGet[i].gameObject.SetActive(i <= index);
        }
    }
    #endregion
    #region 显示红包进度/数量
    /// <summary>
    /// 计算随机数   红包进度
    /// </summary>
    public void RandomHB()
    {
        // RandomVDHB supplies the progress amount, which is kept here and copied to the static
        // field that PopupPanel reads.
        hbFill = Singleton2<GameData>.Instance.RandomVDHB();
        PopupPanel.hbFill3 = hbFill;
    }
    #endregion






}
