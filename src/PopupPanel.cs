/*
 * Drives one panel that hosts five reward popups: a coin award, a red-packet progress popup that
 * also grants coins, a lottery-ticket popup, a pet-money popup and a progress-only popup. Callers
 * first write the static inputs (hbCoin, hbFill, hbFill1, hbcoin1, hbFill3, closeType) and then
 * call Show with an OpenType. Show runs Init to hide every popup, turns on the chosen one and
 * fills it through its Update method. Those Update methods also credit coins, progress, pet money
 * or tickets to GameData at that moment. Buttons wired in Start hide the panel, advance to the
 * next level through Close1Panel, or open ProgressPanel, and leaving the ticket popup destroys the
 * ticket items created under contemt.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UniRx;

public class PopupPanel : UIBase
{

    [Header("获得奖励弹窗")]
    public Transform getAwardPop;
    public Text getAwardText;
    public Button closeBtn;
    public Button ok1Btn;
    /// <summary>
    /// Coin amount that callers set before Show. The coin popup credits it in ClosePanel, while the
    /// progress popup credits it as soon as UpdateHBCoinPop runs.
    /// </summary>
    public static int hbCoin;

    [Header("获得红包进度二级弹窗")]
    public Transform gethbCoinPop;
    public Button close1Btn;
    public Button okBtn;
    public Text hbText;
    public Text addHBfill;
    public Image fill;
    public Text fillNum;
    public Button cash;
    /// <summary>
    /// Progress percentage added by the progress popup, on the same 0–100 scale as curPro. It is
    /// shown with two decimals, so 3.5 reads "+3.50%".
    /// </summary>
    public static float hbFill;
    /// <summary>
    /// Close1Panel checks only for the value 1; any other value, such as the 2 set by the sign-in
    /// panel, just hides the panel.
    /// </summary>
    public static int closeType; //下一个弹窗类型  1：下一关  2：开宝箱


    [Header("获得抽奖券弹窗")]
    public Transform awardPaperPop;
    public Button goOnBtn;
    public Button exitBtn;
    public Text paperInfo;
    public Transform contemt;
    public Text DownTime;


    [Header("获得宠物money")]
    public Transform getPetCoinPop;
    public Button close2Btn;
    public Button ok2Btn;
    public Text hbText1;
    public Text addHBfill1;
    public Text adHBfill;
    public Image fill1;
    public Text fillNum1;
    public Button cash1;
    public static float hbFill1;
    /// <summary>
    /// Pet popup inputs: hbcoin1 is credited as pet money when the popup opens, and hbFill1 is
    /// added to progress.
    /// </summary>
    public static  float hbcoin1;

    [Header("获得红包进度弹窗")]
    public Transform getFillCoinPop;
    public Button close3Btn;
    public Button ok3Btn;
    public Text addHBfill3;
    public Image fill3;
    public Text fillNum3;
    public Button cash3;
    /// <summary>
    /// Progress added by the progress-only popup; the sign-in panel sets it through RandomHB before
    /// opening.
    /// </summary>
    public static float hbFill3;
    [Header("其他")]
    public string paperType;
    public string paperlabrl;
    /// <summary>
    /// Countdown subscription of the open ticket popup, replaced each time that popup opens.
    /// </summary>
    private IDisposable countDown;

    /// <summary>
    /// Runs once, so these listeners stay for the panel's life and are not added again on later
    /// Show calls.
    /// </summary>
    private void Start()
    {
        //领取宠物进度界面
        cash1.onClick.AddListener(() =>
        {
            UIManager.Instance.Show<ProgressPanel>();
        });
        //关闭领取 币界面
        closeBtn.onClick.AddListener(ClosePanel);
        //领取币界面
        ok1Btn.onClick.AddListener(ClosePanel);
        //关闭红包进度界面
        close1Btn.onClick.AddListener(Close1Panel);
        //领取红包进度界面
        okBtn.onClick.AddListener(Close1Panel);
        //点击跳转提现界面
        cash.onClick.AddListener(() =>
        {
            // While the beginner guide is unfinished, this panel hides before ProgressPanel opens;
            // once the guide is done, it stays shown.
            if (!Singleton2<GameData>.Instance.PlayerInfo.isEndNewPeopleGuide)
            {
                Hide();
            }
          
            UIManager.Instance.Show<ProgressPanel>();
        });
        //退出抽奖券
        goOnBtn.onClick.AddListener(GoOn);
        exitBtn.onClick.AddListener(Close2Panel);


        UIManager.Instance.ButtonAddSound(transform);

        //获得宠物界面 领取
        close2Btn.onClick.AddListener(() =>
        {
            Hide();
        });
        ok2Btn.onClick.AddListener(() =>
        {
            Hide();
        });

        //获得红包进度界面   领取
        close3Btn.onClick.AddListener(() =>
        {
            Hide();
        });
        ok3Btn.onClick.AddListener(() =>
        {
            Hide();
        });
        //获取红包进度界面 提现
        cash3.onClick.AddListener(()=> {
            // Hides first, unlike the cash1 button, which opens ProgressPanel and leaves this
            // panel shown.
            Hide();
            UIManager.Instance.Show<ProgressPanel>();
        });
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Every popup starts hidden so Show can turn on just one. hbText is shown only for a
        // nonzero hbCoin, so a reward with hbCoin 0 shows no coin line.
        getAwardPop.gameObject.SetActive(false);
        gethbCoinPop.gameObject.SetActive(false);
        awardPaperPop.gameObject.SetActive(false);
        getPetCoinPop.gameObject.SetActive(false);
        getFillCoinPop.gameObject.SetActive(false);
        if (hbCoin == 0)
        {
            hbText.gameObject.SetActive(false);
        }
        else
        {
            hbText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// show的第二种重载
    /// 根据弹窗类型显示对应的界面
    /// </summary>
    /// <param name="type"></param>
    /// <param name="label"></param>
    /// <param name="paperNum"></param>
    /// <param name="paperType"></param>
    public void Show(OpenType type,string label = null,int paperNum = 0,string paperType = null)
    {
        // An OpenType that matches no branch still reaches Show with every popup hidden.
        Init();
        if (type == OpenType.gethbCoinPop)
        {
            Debug.Log("红包币弹窗");
            getAwardPop.gameObject.SetActive(true);
            UpdateAwardPop();
        }
        else if (type == OpenType.gethbFillPop)
        {
            Debug.Log("红包进度进来");
            gethbCoinPop.gameObject.SetActive(true);
            UpdateHBCoinPop();
            if (!Singleton2<GameData>.Instance.PlayerInfo.isEndNewPeopleGuide)
            {
                // During the guide, the pointer and finger animation target the cash button of
                // this popup.
                UIManager.Instance.GetBase<UIGuidePanel>().ShowGuideView(cash.GetComponent<RectTransform>(), "点击提现按钮进入提现界面", new Vector2(0,-400));
                UIManager.Instance.GetBase<UIGuidePanel>().StartFingerAnim(cash.transform);
            }
            // Logs the win event with Level - 1, so Level 5 logs "4".
            Singleton2<GameData>.Instance.SaveMai("level_win_extra", ((Singleton2<GameData>.Instance.PlayerInfo.Level - 1).ToString()));
        }
        else if (type == OpenType.awardPaperPop)
        {
            Debug.Log("抽奖券进来");
            // The parameter paperType shadows the field. The field gets label (for example "签到"),
            // and paperlabrl gets the paperType argument (for example "huaWei").
            this.paperType = label;
            this.paperlabrl = paperType;
            // Items are created first, so the loop below initializes them together with any items
            // still under contemt.
            UpdatePaperPop(label, paperNum, paperType);
            for (int i = 0; i < contemt.childCount; i++)
            {
                contemt.GetChild(i).GetComponent<AwardPaperItem>().Init();
            }
            awardPaperPop.gameObject.SetActive(true);
            // AddTo(this) ties the countdown subscription to this component's lifetime; each open
            // ends the previous open's subscription before adding its own.
            countDown?.Dispose();
            countDown = CommodityMgr.Instance.CountTimeInfo.Subscribe(value => {
                DownTime.text = String.Format("{0}后开奖", value);
            }).AddTo(this);
        }
        else if (type == OpenType.getPetMoneyPop)
        {
            Debug.Log("宠物界面");
            Debug.Log("hbcoin1" + hbcoin1);
            // Pet money is credited when the popup opens; both pet buttons only hide the panel.
            Singleton2<GameData>.Instance.AddPetMoney(hbcoin1);
            getPetCoinPop.gameObject.SetActive(true);
            UpdateGetPetFillPOP();
        }
        else if (type == OpenType.getFillPop)
        {
            getFillCoinPop.gameObject.SetActive(true);
            UpdateGetFillPop();
        }
        Show();
    }
    /// <summary>
    /// Opens the ticket popup with a count read from the saved ticket lists rather than a passed
    /// number. It sets neither paperType field and starts no countdown.
    /// </summary>
    public void Show1(string phoneType, string labelType)
    {
        Init();
        UpdatePaperPop1(phoneType, labelType);
        awardPaperPop.gameObject.SetActive(true);
        Show();
    }

    /// <summary>
    /// 更新领取奖励弹窗
    /// </summary>
    public void UpdateAwardPop()
    {
        // Produces text such as "+50" for hbCoin 50.
        getAwardText.text = string.Format("+{0}", hbCoin.ToString());
    }

    public void UpdateHBfillPop()
    {
        getAwardText.text = hbCoin.ToString();
    }

    /// <summary>
    /// 关闭领取奖励弹窗
    /// </summary>
    public void ClosePanel()
    {
        // The coin popup credits its coins here, on closing, rather than on opening.
        Singleton2<GameData>.Instance.AddHbCoin(hbCoin);
        Hide();
    }

    /// <summary>
    /// 更新红包进度界面
    /// </summary>
    public void UpdateHBCoinPop()
    {
        hbText.text = string.Format("+{0}", hbCoin.ToString());
        addHBfill.text = string.Format("+{0}%", hbFill.ToString("f2"));
        
        // Grows the added-progress label to 1.4x over one second, then shrinks it back to normal
        // size in half a second.
        addHBfill.transform.DOScale(Vector3.one * 1.4f, 1.0f).OnComplete(() => {
            addHBfill.transform.DOScale(Vector3.one,0.5f);
        });
        // The bar first shows the stored progress from before this reward. curPro is a 0–100
        // percentage, so 40 becomes a fillAmount of 0.4.
        fill.fillAmount = Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro * 0.01f;
        fillNum.text = string.Format("{0}%", Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro.ToString("f2"));
        //将加载进度改变为显示的增加的进度
        if ((Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro + hbFill) >= 100)
        {
            // Reward reaches or passes 100%: curPro 95 plus hbFill 7 gives 102. The bar fills to
            // full at once, the label reads 100% and is centred, the added-progress label is
            // hidden, and after the fill the bar's parent and the cash button each pulse to 1.2x
            // and back.
            fill.DOFillAmount(1.0f, 0.5f).OnComplete(() =>
            {
                //大弹一下 小的弹这种
                fill.transform.parent.DOScale(Vector3.one * 1.2f, 0.5f).SetDelay(0.25f).OnComplete(() => {
                    fill.transform.parent.DOScale(Vector3.one, 0.5f).SetDelay(0.25f);
                });
                cash.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetDelay(0.25f).OnComplete(() => {
                    cash.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.25f);
                });

            });
            addHBfill.gameObject.SetActive(false);
            fillNum.text = 100 + "%";
            fillNum.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            Debug.Log("/////" + hbCoin);
            // Coins and progress are both committed while the popup opens, before any button is
            // pressed.
            Singleton2<GameData>.Instance.AddHbCoin(hbCoin);
            Singleton2<GameData>.Instance.AddPro(hbFill);

        }
        else
        {
            // Below 100%: the label shifts 35 units left. After AddPro, the bar waits half a
            // second and then tweens to curPro as read at that point.
            fillNum.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-35f, 0f);
            Singleton2<GameData>.Instance.AddPro(hbFill);
            Singleton2<GameData>.Instance.AddHbCoin(hbCoin);
            addHBfill.gameObject.SetActive(true);
            fill.DOFillAmount(Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro * 0.01f, 0.5f).SetDelay(0.5f);
            //将进度条修改为加了之后的结果
        }
    }

    public void UpdateGetPetFillPOP()
    {
          
        // Shows the pet amount followed by "元", so hbcoin1 1.5 reads "+1.5元".
        hbText1.text = string.Format("+{0}元", hbcoin1.ToString());
        addHBfill1.text = string.Format("+{0}%", hbFill1.ToString("f2"));  //增加的红包进度显示
        fill1.fillAmount = Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro * 0.01f;   //原本的显示
        fillNum1.text = string.Format("{0}%", Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro.ToString("f2"));
        Debug.Log("hbFill1" + hbFill1);
        // Progress is saved between the two reads of curPro, so the bar starts at the old value
        // and tweens to the saved one after half a second.
        Singleton2<GameData>.Instance.AddPro(hbFill1);  //增加进度存储
        fill1.DOFillAmount(Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro * 0.01f, 0.5f).SetDelay(0.5f);
    }

    /// <summary>
    /// 更新获取红包进度界面
    /// </summary>
    public void UpdateGetFillPop()
    {
        // Follows the same flow as UpdateHBCoinPop but credits no coins, and the pulse at 100%
        // targets cash3.
        addHBfill3.text = string.Format("+{0}%", hbFill3.ToString("f2"));
        addHBfill3.transform.DOScale(Vector3.one * 1.4f, 1.0f).OnComplete(() => {
            addHBfill3.transform.DOScale(Vector3.one, 0.5f);
        });
        fill3.fillAmount = Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro * 0.01f;
        fillNum3.text = string.Format("{0}%", Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro.ToString("f2"));
        //将加载进度改变为显示的增加的进度
        if ((Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro + hbFill3) >= 100)
        {
            fill3.DOFillAmount(1.0f, 0.5f).OnComplete(() =>
            {
                //大弹一下 小的弹这种
                fill3.transform.parent.DOScale(Vector3.one * 1.2f, 0.5f).SetDelay(0.25f).OnComplete(() => {
                    fill3.transform.parent.DOScale(Vector3.one, 0.5f).SetDelay(0.25f);
                });
                cash3.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetDelay(0.25f).OnComplete(() => {
                    cash3.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.25f);
                });

            });
            addHBfill3.gameObject.SetActive(false);
            fillNum3.text = 100 + "%";
            fillNum3.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            Singleton2<GameData>.Instance.AddPro(hbFill3);
        }
        else
        {
            fillNum3.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-35f, 0f);
            Singleton2<GameData>.Instance.AddPro(hbFill3);
            addHBfill3.gameObject.SetActive(true);
            fill3.DOFillAmount(Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro * 0.01f, 0.5f).SetDelay(0.5f);
            //将进度条修改为加了之后的结果
        }
    }

    /// <summary>
    /// 关闭红包进度界面   如果是过关则进入下一关
    /// </summary>
    public void Close1Panel()
    {
        if (closeType == 1) //进入下一关
        {
            //如果次数达到3  初始化
            if (Singleton2<GameData>.Instance.PlayerInfo.answerNum >= 3)
            {
                Singleton2<GameData>.Instance.InitAnswerNum();
            }
            // GamePanel is shown before NextLevel runs; the Hide below closes this panel for every
            // closeType.
            UIManager.Instance.Show<GamePanel>();
            MonoSingleton<BattleManger>.Instance.NextLevel();

            Debug.Log("开始下一关");
        }
        Hide();
    }

    /// <summary>
    /// 更新获得抽奖券界面
    /// </summary>
    /// <param name="label"></param>
    /// <param name="paperNum"></param>
    /// <param name="awardType"></param>
    public void UpdatePaperPop(string label, int paperNum, string awardType)
    {
        // label names the source, so "签到" with 2 gives "签到获得了2张抽奖券".
        paperInfo.text = string.Format("{0}获得了{1}张抽奖券", label, paperNum);

        for (int i = 0; i < paperNum; i++)
        {
            // Creates one prefab copy per ticket under contemt. paperNum 0 creates none, but the
            // text still reports 0.
            GameObject item = (GameObject)Instantiate(Resources.Load("Prefabs/awardPaper"), contemt);
        }
        // Tickets are saved when the popup opens, whichever button later closes it.
        Singleton2<GameData>.Instance.AddPaperNum(paperNum);
    }

    public void UpdatePaperPop1(string phoneType, string labelType)
    {
        // num stays 0 for any phone or label value not matched below, which creates no items.
        int num = 0;
        if (phoneType == "华为")
        {
            if (labelType == "转盘")
            {
                num = Singleton2<GameData>.Instance.PlayerInfo.huaWeiTurn.Count;
            }
            else if (labelType == "签到")
            {
                num = Singleton2<GameData>.Instance.PlayerInfo.huaWeiSign.Count;
            }
        }
        else if (phoneType == "苹果")
        {
            if (labelType == "转盘")
            {
                num = Singleton2<GameData>.Instance.PlayerInfo.iphoneTurn.Count;
            }
            else if (labelType == "签到")
            {
                num = Singleton2<GameData>.Instance.PlayerInfo.iphoneSign.Count;
            }
        }
        paperInfo.text = string.Format("{0}获得了{1}张抽奖券", labelType, num);
        Debug.Log("paperNum" + num);
        for (int i = 0; i < num; i++)
        {
            GameObject item = (GameObject)Instantiate(Resources.Load("Prefabs/awardPaper"), contemt);
            // Child i is taken to be the item just created, which holds when contemt has no
            // earlier children; InitDesTroy empties it whenever the ticket popup is left.
            contemt.GetChild(i).GetComponent<AwardPaperItem>().Init1(labelType, phoneType, i);
        }
    }

    /// <summary>
    /// 关闭获得抽奖券界面二级界面
    /// </summary>
    void Close2Panel()
    {
        InitDesTroy();
        Hide();
    }

    private void GoOn()
    {
        InitDesTroy();
        // paperType holds the label from the last ticket Show call; both branches only log before
        // hiding.
        if (paperType == "签到")
        {
            Debug.Log("返回签到界面");
        }
        else if (paperType == "转盘")
        {
            Debug.Log("返回转盘界面");
        }
        Hide();
    }

    public void InitDesTroy()
    {
        if (contemt.childCount > 0)
        {
            // Destroy removes objects at the end of the frame, so childCount stays the same during
            // this loop and every child is reached.
            for (int i = 0; i < contemt.childCount; i++)
            {
                Destroy(contemt.GetChild(i).gameObject);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

}
