/*
 * Runs one two-choice quiz question taken from BattleManger's current levelinfo and reacts to the
 * player's pick. UpdateLevel first hides every question-type section through Init, then UpdateUI
 * shows only the section for the level's Type, loads matching background sprites and fills the
 * counters, answer labels and progress bars. A click on either answer button feeds that button's
 * label to CheckAnswer, which records the result in GameData and opens the win, super bag or lose
 * panel. Show and Hide swap background music and the ad banner, and ReadQuesTion speaks the
 * question label through RTVoice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Crosstales.RTVoice;
using Crosstales.RTVoice.Model;
using Crosstales.RTVoice.Model.Enum;
using DG.Tweening;
using EasyExcelGenerated;
using UIFrame.ZeroLottery;
using UnityEngine;
using UnityEngine.UI;

//游戏界面
public class GamePanel : UIBase
{
    #region 问题

    [Header("问题")] public Button backBtn;

    public Button btn1;

    public Button btn2;

    public Text btnTxt1;

    public Text btnTxt2;

    public Text questionIndex;

    public Text answerNum;

    public Button yasuiBtn;

    public Button cashBtn;

    public Image wxTX;

    public Image cashBtnPro;

    public Text cashBtnText;

    public Image ysImgPro;

    public Text ysText;

    #endregion

    #region 外围

    // 转盘按钮
    [Header("外围")] public Button turnTableBtn;

    //限时红包按钮
    public Button limitTimeBagBtn;

    public Button zeroAwardBtn;

    #endregion

    /// <summary>
    /// Output used by the enumerator coroutine when the question label is spoken.
    /// </summary>
    [Header("读题声音")] public AudioSource AudioSource;

    #region 公共区域

    [Header("公共区域")] public Image bg;

    public Image indexbg;

    public Image quesType;

    #endregion

    #region 看图

    [Header("看图")] public Transform picTrans;

    public Text questionPic;

    public Image questionPicmig;

    #endregion

    #region 常识

    [Header("常识")] public Transform changshiTarns;

    public Text changshiDes;

    #endregion

    #region 音乐

    [Header("音乐")] public Transform MusicTrans;

    public Text questionMusic;

    public Text musicDes;

    #endregion

    #region 成语

    [Header("成语")] public Transform chengyuTrans;

    public Text questionCY;

    public Text chengYuDes;

    public GameObject imagePart;

    public Image questionImg;

    #endregion

    [Header("其他")] public LevelConfig levelConfig;

    public RectTransform step1;

    private void Start()
    {
        backBtn.onClick.AddListener(Back);
        yasuiBtn.onClick.AddListener(() => { UIManager.Instance.Show<YaSuiPanel>();});
        cashBtn.onClick.AddListener(() => { UIManager.Instance.Show<ProgressPanel>();});
        // Each answer button passes its own label text, so correctness is a plain string match
        // between that text and levelinfo.Yes; the labels come from Question_A and Question_b in
        // UpdateUI.
        btn1.onClick.AddListener(() => { CheckAnswer(btnTxt1.text); });
        btn2.onClick.AddListener(() => { CheckAnswer(btnTxt2.text); });
        turnTableBtn.onClick.AddListener(OpenTurnTablePanel);
        zeroAwardBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.Show<BaseLotter_zeroPanel>();
            GameData.Instance.SaveMai("choujiangp", GameData.Instance.PlayerInfo.Level.ToString());
            AdControl.Instance.UMStatistics("choujiangu", GameData.Instance.PlayerInfo.Level.ToString());
        });

        // Remembers whether the custom TTS provider was active at start, so ChangeMaryTTS only
        // touches custom mode when it was on.
        isCustomProvider = Speaker.isCustomMode;
        UIManager.Instance.ButtonAddSound(transform);
    }

    private void OpenTurnTablePanel()
    {
        //转盘按钮点击
        GameData.Instance.SaveMai("lottery_iconp", GameData.Instance.PlayerInfo.Level.ToString());
        AdControl.Instance.UMStatistics("lottery_iconu", GameData.Instance.PlayerInfo.Level.ToString());
        UIManager.Instance.Show<TurntablePage>();
    }

    /// <summary>
    /// Strings queued for speech; ReadQuesTion refills it and the enumerator coroutine walks it.
    /// </summary>
    List<string> vs = new List<string>();

    /// <summary>
    /// Stays UNKNOWN here; AAA queries voices for it and stores them in items.
    /// </summary>
    private Gender gender = Gender.UNKNOWN;

    private List<Voice> items = new List<Voice>();

    //检查玩家输入答案是否对错
    private void CheckAnswer(string str)
    {
        // The question Id is the index into answerIsOK for this question and the ones before it.
        var index = MonoSingleton<BattleManger>.Instance.levelinfo.Id;
        // Stops any question reading before the result sound plays.
        Speaker.Silence();


        if (str == MonoSingleton<BattleManger>.Instance.levelinfo.Yes)
        {
            Debug.Log("回答正确");
            GameData.Instance.SaveMai("level_win", GameData.Instance.PlayerInfo.Level.ToString());
            AudioController.Play("成功");
            GameData.Instance.AddAnswerNum(1);
            GameData.Instance.QuesTionIsOK(index);

            GameData.Instance.AddDoubleIndex(false, 1);
            // On level 1 before the new-player guide ends, the super bag opens and the method
            // returns early, so AddLevel is skipped for that answer.
            if (GameData.Instance.PlayerInfo.Level == 1 && !GameData.Instance.PlayerInfo.isEndNewPeopleGuide)
            {
                UIManager.Instance.Show<SuperBagPanel>();
                return;
            }

            // AddAnswerNum has already counted this answer, so going from 2 to 3 opens the super
            // bag with OpenTypes 2; below 3 the win panel opens. AddLevel follows in both cases.
            if (GameData.Instance.PlayerInfo.answerNum >= 3)
            {
                SuperBagPanel.OpenTypes = 2;
                UIManager.Instance.Show<SuperBagPanel>();
            }
            else
            {
                UIManager.Instance.Show<WinPanel>();
            }

            GameData.Instance.AddLevel();
        }
        else
        {
            Debug.Log("回答错误");
            Debug.Log(GameData.Instance.PlayerInfo.answerIsOK[index]);
            Debug.Log(GameData.Instance.PlayerInfo.answerIsOK[index - 1]);
            AudioController.Play("失败");
            // A wrong answer shows openType1 on level 1, or when the two questions before this one
            // were both missed; otherwise openType2. Example: Id 7 with answerIsOK[6] and
            // answerIsOK[5] both false gives openType1; if either is true, openType2.
            if (GameData.Instance.PlayerInfo.Level != 1)
            {
                if (!GameData.Instance.PlayerInfo.answerIsOK[index - 1] &&
                    !GameData.Instance.PlayerInfo.answerIsOK[index - 2])
                {
                    UIManager.Instance.GetBase<LosePanel>().Show(ShowType.openType1);
                }
                else
                {
                    UIManager.Instance.GetBase<LosePanel>().Show(ShowType.openType2);
                }
            }
            else
            {
                UIManager.Instance.GetBase<LosePanel>().Show(ShowType.openType1);
            }

            // The fail event is logged after the lose panel is shown, once per wrong answer.
            GameData.Instance.SaveMai("level_fail", GameData.Instance.PlayerInfo.Level.ToString());
        }
    }

    /// <summary>
    /// Forces a bar full when MainPanel reports that goal claimable. Otherwise the red-packet
    /// curPro, on a 0–100 scale, is divided by 100 for fillAmount, while the yasui fill, already
    /// 0–1, is multiplied by 100 for its label, so 0.25 shows 25.00%.
    /// </summary>
    public void UpDateHB()
    {
        //是否可以提现
        if (UIManager.Instance.GetBase<MainPanel>().CanCashHBJD())
        {
            cashBtnPro.fillAmount = 1f;
            cashBtnText.text = "100%";
        }
        else
        {
            cashBtnPro.fillAmount =
                GameData.Instance.PlayerInfo.hBDatas[GameData.Instance.PlayerInfo.proIndex].curPro / 100;
            cashBtnText.text = GameData.Instance.PlayerInfo.hBDatas[GameData.Instance.PlayerInfo.proIndex].curPro
                .ToString("F2") + "%";
        }

        //是否可以兑换压岁钱
        if (UIManager.Instance.GetBase<MainPanel>().CanCashYs())
        {
            ysImgPro.fillAmount = 1f;
            ysText.text = "100%";
        }
        else
        {
            ysImgPro.fillAmount =
                GameData.Instance.PlayerInfo.yasuiDates[UIManager.Instance.GetBase<MainPanel>().YsIndex()].fill;
            ysText.text = (GameData.Instance.PlayerInfo.yasuiDates[UIManager.Instance.GetBase<MainPanel>().YsIndex()]
                               .fill * 100f).ToString("F2") + "%";
            // A fill of exactly 1 shows 100% rather than 100.00%.
            if (GameData.Instance.PlayerInfo.yasuiDates[UIManager.Instance.GetBase<MainPanel>().YsIndex()].fill == 1f)
            {
                ysText.text = "100%";
            }
        }
    }


    private void Back()
    {
        // MainPanel is shown first, then Hide brings the banner back and stops the in-game music.
        UIManager.Instance.Show<MainPanel>();
        Hide();
    }

    private void Update()
    {
    }

    public override void Show()
    {
        if (!GameData.Instance.PlayerInfo.isEndNewPeopleGuide)
        {
            // During the new-player guide the pointer highlights btn2 with a fixed offset before
            // the panel itself is shown.
            UIManager.Instance.GetBase<UIGuidePanel>().ShowGuideView(btn2.GetComponent<RectTransform>(), "请选择正确答案",
                new Vector2(-44f, -848f));
            UIManager.Instance.GetBase<UIGuidePanel>().StartFingerAnim(btn2.transform, default);
        }

        base.Show();
        // Gameplay starts with the main-screen music stopped and the banner hidden; Hide shows the
        // banner again.
        AudioController.Stop("主界面背景音效");
        AdControl.Instance.HideBanner();
    }


    public override void Refresh()
    {
        base.Refresh();
        UpDateHB();
    }

    public override void Hide()
    {
        base.Hide();
        AdControl.Instance.ShowBanner();
        AudioController.Stop("游戏中背景音效");
    }

    //重置题设
    public void UpdateLevel()
    {
        // Init must come first: UpdateUI only switches sections on, so without Init the previous
        // question's parts stay visible.
        Init();
        UpdateUI();
    }

    public void UpdateUI()
    {
        wxTX.sprite = MonoSingleton<BattleManger>.Instance.defaultTx;
        // levelConfig is overwritten from BattleManger on every call, replacing any value set in
        // the inspector.
        levelConfig = MonoSingleton<BattleManger>.Instance.levelinfo;
        //按题型调整样式
        var type = levelConfig.Type; //题型
        var suffix = "";
        // Each Type enables its own section and sets the folder suffix for the sprites below; a
        // Type outside 1–4 enables nothing and leaves suffix empty.
        switch (type)
        {
            //常识题
            case 1:
                suffix = "Changshi";

                changshiTarns.gameObject.SetActive(true);
                changshiDes.gameObject.SetActive(true);
                changshiDes.text = levelConfig.Describe;
                break;
            //看图题
            case 2:
                suffix = "Picture";
                picTrans.gameObject.SetActive(true);
                questionPic.gameObject.SetActive(true);
                questionPic.text = levelConfig.Describe;
                Debug.Log("Qestion/picture" + levelConfig.image);
                questionPicmig.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.TJ, levelConfig.image);
                questionPicmig.SetNativeSize();
                // DOScale with duration 0 applies the scale at once, setting the picture to 90% of
                // the native size just applied.
                questionPicmig.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0f);
                break;
            //成语
            case 3:
                suffix = "chengyu";
                chengyuTrans.gameObject.SetActive(true);
                questionCY.text = "成语猜猜猜";
                if (levelConfig.isImage == true)
                {
                    imagePart.gameObject.SetActive(true);
                    questionImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.CY, levelConfig.image);
                    questionImg.SetNativeSize();
                    // The idiom image is set to 170% of its native size immediately.
                    questionImg.transform.DOScale(new Vector3(1.7f, 1.7f, 1.7f), 0f);
                }
                else
                {
                    chengYuDes.gameObject.SetActive(true);
                    chengYuDes.text = levelConfig.Describe;
                }

                break;
            //听歌识曲
            case 4:
                suffix = "Music";
                MusicTrans.gameObject.SetActive(true);
                musicDes.gameObject.SetActive(true);
                var desArray = Regex.Split(levelConfig.Describe, ",", RegexOptions.IgnoreCase);
                // Type 1 turns full-width and ASCII commas into line breaks and drops full-width
                // periods, so "A，B,C。" shows as three lines A, B, C; type 2 shows the text
                // unchanged. Any other value leaves questionMusic as it was.
                if (levelConfig.MusicType == 1)
                {
                    questionMusic.text = "请问这首歌的名字";
                    musicDes.text = levelConfig.Describe;
                    //因为换行符的问题，挨个进行修改
                    musicDes.text = musicDes.text.Replace("，", "\n");
                    musicDes.text = musicDes.text.Replace(",", "\n");
                    musicDes.text = musicDes.text.Replace("。", "");
                }
                else if (levelConfig.MusicType == 2)
                {
                    questionMusic.text = "请补充下面歌词";
                    musicDes.text = levelConfig.Describe;
                }

                break;
        }


        //根据类型获取图片
        bg.sprite = UnityEngine.Resources.Load<Sprite>("Prefabs/QuestionType/" + suffix + "/BG");
        // BG above and these two sprites all load from Resources under Prefabs/QuestionType/ plus
        // the suffix folder.
        indexbg.sprite = UnityEngine.Resources.Load<Sprite>("Prefabs/QuestionType/" + suffix + "/indexbg");
        quesType.sprite = UnityEngine.Resources.Load<Sprite>("Prefabs/QuestionType/" + suffix + "/quesType");
        // The counter is capped at its display limit: answerNum 5 shows 3/3.
        if (GameData.Instance.PlayerInfo.answerNum >= 3)
        {
            answerNum.text = string.Format("答对:3/3");
        }
        else
        {
            answerNum.text = string.Format("答对:{0}/3", GameData.Instance.PlayerInfo.answerNum);
        }

        // The shown number comes from overLevel, not from the question Id.
        questionIndex.text = string.Format("第{0}题", GameData.Instance.PlayerInfo.overLevel);
        btnTxt1.text = levelConfig.Question_A;
        btnTxt2.text = levelConfig.Question_b;
        UpDateHB();
    }

    //重置部件激活状态
    public void Init()
    {
        picTrans.gameObject.SetActive(false);
        MusicTrans.gameObject.SetActive(false);
        changshiTarns.gameObject.SetActive(false);
        chengyuTrans.gameObject.SetActive(false);

        changshiDes.gameObject.SetActive(false);
        musicDes.gameObject.SetActive(false);
        chengYuDes.gameObject.SetActive(false);
        imagePart.gameObject.SetActive(false);
    }


    public void ReadQuesTion()
    {
        // Only the question number label is queued, so a reading speaks just that text.
        vs.Clear();
        vs.Add(questionIndex.text);

        StartCoroutine(enumerator());
    }

    IEnumerator enumerator()
    {
        for (int i = 0; i < vs.Count; i++)
        {
            // Each entry is spoken through AudioSource with a Chinese voice, then the coroutine
            // waits 1.5 s before the next one.
            Speaker.Speak(vs[i], AudioSource, Speaker.VoiceForCulture("cn", 0, "cn", true));

            yield return new WaitForSeconds(1.5f);
        }
    }

    public void ChangeMaryTTS(bool maryTTS)
    {
        // Mary mode on turns custom mode off and Mary mode off turns it back on, but only when
        // custom mode was active at Start.
        Speaker.isMaryMode = maryTTS;
        if (isCustomProvider)
            Speaker.isCustomMode = !maryTTS;
    }


    private Voice voice;

    private SpeakComplete speakComplete;

    private bool isCustomProvider;

    private string readIndex;

    private string readQuestion;

    public void AAA()
    {
        // Fills items with the voices for gender and logs how many were found.
        items = Speaker.VoicesForGender(gender);
        Debug.Log("items.Count" + items.Count);
    }
}
