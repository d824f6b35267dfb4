/*
 * Main menu screen. Start wires every button to open its panel, usually after recording a click
 * event with the player's level, and opens YaSuiPanel on launch unless isYaSui is set. Show and
 * Refresh both rebuild the view through UpdateUI, which fills the question-type preview, the level
 * text, the reward progress bars and the red dots that CanPet, CanFill and the sign date decide.
 * Starting a game swaps the main music for the game music, loads a level and hides this panel; its
 * Hide stops the main music.
 */
using EasyExcelGenerated;
using System;
using UIFrame.ZeroLottery;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : UIBase
{ 
    //----------------试用按钮--------------
    [Header("按钮")]
    public Button yasuiBtn;

    public Button cashBtn;
    /// <summary>
    /// 小人
    /// </summary>
    public Button[] peopleBtn;
    public Button startGame;
    public Button csBtn;
    public Button lastBtn;
    public Button signBtn;
    public Button petBtn;

    /// <summary>
    /// 时间红包
    /// </summary>
    public Button timeBagBtn;
    public Button zeroLotteryBtn;
    public Button getFillBtn;

    [Header("其他")]
    public Image wxTX;
    public Image cashBtnPro;
    public Text cashBtnText;
    public Image csPro;
    public Image csTextImg;
    public Image ysImgPro;
    public Text ysText;
    public Text csText;
    public Text lastText;
    public Text level;
    public Text hbText;
    public Image fill;

    //----------------题目--------------
    [Header("题目类型")]
    public Transform questionType;
    public Image before;
    public Image now;
    public Image later;
    [Header("签到红点")]
    public GameObject signRed;
    /// <summary>
    /// Remaining openings of the super bag. Its button row is shown only while this is above zero,
    /// and each click uses one.
    /// </summary>
    public int closeBigNum;
    void Start()
    {
        // Every character button opens the same pet panel.
        foreach (Button item in peopleBtn)
        {
            item.onClick.AddListener(()=>
            {
                UIManager.Instance.Show<PetPanel>();
            });
        }
        // Once closeBigNum reaches zero, a click on lastBtn does nothing.
        lastBtn.onClick.AddListener(() =>
        {
            if (closeBigNum > 0)
            {
                Singleton2<GameData>.Instance.SaveMai("fortune_click",Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
                closeBigNum--;
                // The static OpenTypes is set first, so it already holds 1 when SuperBagPanel
                // shows.
                SuperBagPanel.OpenTypes = 1;
                UIManager.Instance.Show<SuperBagPanel>();
            }
        });
        csBtn.onClick.AddListener(OpenCashPanel);
        yasuiBtn.onClick.AddListener(() =>
        {
            // Opening YaSuiPanel by hand records two events, but the automatic opening in Start
            // records none.
            Singleton2<GameData>.Instance.SaveMai("luckym_showp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
            ControlsBase<AdControl>.Instance.UMStatistics("luckym_showu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
            UIManager.Instance.Show<YaSuiPanel>();
        });
        startGame.onClick.AddListener(OpenGamePanel);
        cashBtn.onClick.AddListener(OpenCashPanel);
               signBtn.onClick.AddListener(OpenSignPanel);
        petBtn.onClick.AddListener(OpenPetPanel);
        timeBagBtn.onClick.AddListener(OpenTimeBagPanel);
        zeroLotteryBtn.onClick.AddListener(OpenZeroLotteryPanel);
        getFillBtn.onClick.AddListener(OpenGetFillBtn);
        UIManager.Instance.ButtonAddSound(transform);
        // isYaSui suppresses the automatic YaSuiPanel for one start only. It is cleared here, so
        // the next start shows the panel again unless the flag is set anew.
        if (Singleton2<GameData>.Instance.PlayerInfo.isYaSui)
        {
            Singleton2<GameData>.Instance.PlayerInfo.isYaSui = false;
        }
        else
        {

            UIManager.Instance.Show<YaSuiPanel>();
        }
    }

    private void OpenGetFillBtn()
    {
        Singleton2<GameData>.Instance.SaveMai("jindu_iconp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        ControlsBase<AdControl>.Instance.UMStatistics("jindu_iconu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        // The static isChange is reset before each opening from this button.
        GetFillPanel.isChange = false;
        UIManager.Instance.Show<GetFillPanel>();
    }

    private void OpenZeroLotteryPanel()
    {
       UIManager.Instance.Show<BaseLotter_zeroPanel>();
        Singleton2<GameData>.Instance.SaveMai("choujiangp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        ControlsBase<AdControl>.Instance.UMStatistics("choujiangu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
    }

    private void OpenTimeBagPanel()
    {
    }

    private void OpenPetPanel()
    {
        UIManager.Instance.Show<PetPanel>();
        Singleton2<GameData>.Instance.SaveMai("pet_iconp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        ControlsBase<AdControl>.Instance.UMStatistics("pet_iconu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
    }

    private void OpenSignPanel()
    {
        Singleton2<GameData>.Instance.SaveMai("daily_iconp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        ControlsBase<AdControl>.Instance.UMStatistics("daily_iconu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        UIManager.Instance.Show<SignPanel>();
    }

    /// <summary>
    /// Both the cash button and csBtn open ProgressPanel.
    /// </summary>
    private void OpenCashPanel()
    {
        UIManager.Instance.Show<ProgressPanel>();
    }

    private void OpenGamePanel()
    {
        Singleton2<GameData>.Instance.SaveMai("Game_startp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        ControlsBase<AdControl>.Instance.UMStatistics("Game_startu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        AudioController.Play("游戏中背景音效");
        // The game music starts before Hide, and Hide only stops the main-menu track, so the game
        // music keeps playing.
        UIManager.Instance.Show<GamePanel>();
        MonoSingleton<BattleManger>.Instance.LoadLevel();
        Hide();
    }

    private void Update()
    {
    }

    public override void Refresh()
    {
        base.Refresh();
        UpdateUI();
    }
    /// <summary>
    /// 打开界面方法
    /// </summary>
    public override void Show()
    {
        // UpdateUI runs before base.Show, so the panel appears with current data.
        UpdateUI();
        AudioController.Play("主界面背景音效");
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
        AudioController.Stop("主界面背景音效");
    }

    public void UpdateUI()
    {
        // RandomLevel is called on every refresh, before any level data is read.
        Singleton2<GameData>.Instance.RandomLevel();
        if (closeBigNum > 0)
        {
            lastText.text = closeBigNum.ToString();
            lastBtn.transform.parent.gameObject.SetActive(true);
            ControlsBase<AdControl>.Instance.UMStatistics("achieve_fortune", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        }
        else
        {
            lastBtn.transform.parent.gameObject.SetActive(false);
        }
        UpDateHB();
        wxTX.sprite= MonoSingleton<BattleManger>.Instance.defaultTx;
        string beforeStr = "";
        string nowStr = "";
        string laterStr = "";
        int levelNum = Singleton2<GameData>.Instance.PlayerInfo.Level;
        int beforeType=-1;
        int nowType=-1;
        if (levelNum==1)
        {
            before.gameObject.SetActive(false);
        }else
        {
            before.gameObject.SetActive(true);
        }
        // beforeType stays -1 at level 1 and whenever levelNum is not below questionDic.Count. In
        // those cases beforeStr stays empty and the before sprite loads from the bare folder path.
        if (levelNum>1&&levelNum<Singleton2<StaticData>.Instance.questionDic.Count)
        {
            beforeType =Singleton2<StaticData>.Instance.questionDic[levelNum-1].Type;
        }
        nowType= Singleton2<StaticData>.Instance.questionDic[levelNum].Type;
        
        // questionDic is read at levelNum and at levelNum + 1, so it needs an entry for the level
        // after the current one.
        int afOne = Singleton2<StaticData>.Instance.questionDic[levelNum + 1].Type;
        // Each switch maps types 1 to 4 to a sprite name; any other type leaves the name empty.
        switch (beforeType)
        {
            case 1:
                beforeStr ="changshi";
                break;
            case 2:
                beforeStr = "picture";
                break;
            case 3:
                beforeStr = "chengyu";
                break;
            case 4:
                beforeStr ="music";
                break;
        }
        switch (nowType)
        {
            case 1:
                nowStr = "changshi";
                break;
            case 2:
                nowStr ="picture";
                break;
            case 3:
                nowStr = "chengyu";
                break;
            case 4:
                nowStr = "music";
                break;
        }
        switch (afOne)
        {
            case 1:
                laterStr="changshi";
                break;
            case 2:
                laterStr = "picture";
                break;
            case 3:
                laterStr = "chengyu";
                
                break;
            case 4:
                laterStr = "music";
                
                break;
        }
        before.sprite = Resources.Load<Sprite>("UI/QuestionType/before/" + beforeStr);
        now.sprite = Resources.Load<Sprite>("UI/QuestionType/now/" + nowStr);
        later.sprite = Resources.Load<Sprite>("UI/QuestionType/next/" + laterStr);
        // The label shows overLevel, while the question icons and the event records use Level.
        level.text = string.Format("第{0}关", Singleton2<GameData>.Instance.PlayerInfo.overLevel);
        // The first child of the pet button and of the fill button acts as its red dot.
        petBtn.transform.GetChild(0).gameObject.SetActive(CanPet());
        getFillBtn.transform.GetChild(0).gameObject.SetActive(CanFill());
        // The sign red dot compares the whole date, so the same date in another year counts as a new day.
        signRed.gameObject.SetActive(DateTime.Now.Date != Singleton2<GameData>.Instance.PlayerInfo.timeLastSign.Date);
    }

    /// <summary>
    /// Fills the cash and yasui progress widgets. The cash button and the cs widgets share one fill
    /// value.
    /// </summary>
    public void UpDateHB()
    {
        // While any red-bag entry is complete but unclaimed, both bars show full instead of the
        // progress of the current entry.
        if (CanCashHBJD())
        {
            cashBtnPro.fillAmount = 1;
            cashBtnText.text ="100%";
            csText.text = "100%";
            csPro.fillAmount = 1;
            csTextImg.gameObject.SetActive(true);
        }
        else
        {
            csTextImg.gameObject.SetActive(false);
            // curPro is on a 0 to 100 scale: 37.25 gives a fillAmount of 0.3725, 37.25% on the
            // cash button and 37% on the other label.
            cashBtnPro.fillAmount = (float)Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro / 100;
            csPro.fillAmount=cashBtnPro.fillAmount;
            cashBtnText.text = ((float)Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro).ToString("F2") + "%";
            csText.text = ((float)Singleton2<GameData>.Instance.PlayerInfo.hBDatas[Singleton2<GameData>.Instance.PlayerInfo.proIndex].curPro).ToString("F0") + "%";
        }

        if (CanCashYs())
        {
            ysImgPro.fillAmount = 1;
            ysText.text = "100%";
        }
        else
        {
            // The yasuiDates fill is a 0 to 1 fraction, so 0.4 shows as 40.00%. The entry shown is
            // the one YsIndex picks.
            ysImgPro.fillAmount = (float)Singleton2<GameData>.Instance.PlayerInfo.yasuiDates[YsIndex()].fill;
            ysText.text = ((float)Singleton2<GameData>.Instance.PlayerInfo.yasuiDates[YsIndex()].fill*100).ToString("F2") + "%";
            // An exact fill of 1 is written as 100% without decimals.
            if (Singleton2<GameData>.Instance.PlayerInfo.yasuiDates[YsIndex()].fill == 1)
            {
                ysText.text ="100%";
            }
        }
    }
    /// <summary>
    /// True when any red-bag entry has reached 100 and is not yet claimed; an empty list gives
    /// false.
    /// </summary>
    public bool CanCashHBJD()
    {
        foreach (var item in Singleton2<GameData>.Instance.PlayerInfo.hBDatas)
        {
            if (item.curPro >= 100 && !item.isGet)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True when any yasuiDates entry is full and its award has not been taken; an empty list gives
    /// false.
    /// </summary>
    public bool CanCashYs()
    {
        foreach (var item in Singleton2<GameData>.Instance.PlayerInfo.yasuiDates)
        {
            if (item.fill >= 1 && !item.isGetAward)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Counts claimed entries and uses the count as the next index, so claims must happen in list
    /// order; once all are claimed, the index stays on the last entry.
    /// </summary>
    public int YsIndex()
    {
        int i = 0;

        foreach (var item in Singleton2<GameData>.Instance.PlayerInfo.yasuiDates)
        {
            if (item.isGetAward)
            {
                i++;
            }
        }
        return Math.Min(i, Singleton2<GameData>.Instance.PlayerInfo.yasuiDates.Count - 1);
    }
    public bool CanPet()
    {
        // Slot i of haveGot pairs with pet key i + 1, so petDic needs a key for each slot. A pet
        // counts as claimable once Level reaches its PassLevel.
        for (int i = 0; i < Singleton2<GameData>.Instance.PlayerInfo.haveGot.Count; i++)
        {
            if (Singleton2<GameData>.Instance.PlayerInfo.Level >= Singleton2<StaticData>.Instance.petDic[i + 1].PassLevel && !Singleton2<GameData>.Instance.PlayerInfo.haveGot[i])
            {
                return true;
            }
        }
        return false;
    }

    public bool CanFill()
    {
        // Reads GetFillPanel's item children, so their list is built here when the panel has none yet.
        GetFillPanel c=UIManager.Instance.GetBase<GetFillPanel>();
        if (c.content.childCount == 0) c.Init();
        for (int i = 0; i < c.content.childCount; i++)
        {
            // An item counts only when Level is strictly above its UnlockLevel, and its claimed
            // flag sits at index Id - 1.
            if (Singleton2<GameData>.Instance.PlayerInfo.Level> c.content.GetChild(i).GetComponent<GetFillItem>().getFillConfig.UnlockLevel&& !Singleton2<GameData>.Instance.PlayerInfo.IsGetHbfill[c.content.GetChild(i).GetComponent<GetFillItem>().getFillConfig.Id - 1])
            {
                return true;
            }
        }
        return false;
    }
}
