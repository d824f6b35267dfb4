/*
 * Level-win screen. Show calls Init, which rolls coins and fill, adds the fill to the current
 * progress entry and the coins to the balance through GameData, and animates the progress bar,
 * streak count and labels. The next button appears after 2 seconds. Next hides the panel, shows
 * GamePanel and advances the level. The ad button instead opens the fill popup with a new random
 * fill and this win's coins.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 胜利界面
/// </summary>
public class WinPanel : UIBase
{
    public Text doubleAward;
    public Text passLevelAward;
    public Text doubleAwardExp;
    /// <summary>
    /// Stays -1 until RandomHB runs in Init.
    /// </summary>
    public int hbCoin = -1;
    public float hbfill;
    public float doubleAwardFill;
    public Button nextBtn;
    public Button adAwardBtn;
    public GoldAni goldAni;
    public Transform liandui;

 
    [Header("提现进度")]
    public Image fill;
    public Button cashBtn;
    public Text fillAmount;
    public Text addfill;

    private void Start()
    {
        nextBtn.onClick.AddListener(NextLevel);
        adAwardBtn.onClick.AddListener(AdGetAward);
        cashBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.Show<ProgressPanel>();
        });
        UIManager.Instance.ButtonAddSound(transform);
    }

    private void AdGetAward()
    {
  
        AdControl.Instance.ShowRwAd("level_win_video",()=> {
            PopupPanel.closeType = 1;
            PopupPanel.hbFill = GameData.Instance.RandomVDHB();
            PopupPanel.hbCoin = hbCoin;

            UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.gethbFillPop);

            Hide();
        });
    }

    private void NextLevel()
    {
        AdControl.Instance.Parameter("level_win");
     
        // The button is disabled during the switch and re-enabled once it finishes.
        nextBtn.interactable = false;
        Hide();
        UIManager.Instance.Show<GamePanel>();
        BattleManger.Instance.NextLevel();
        nextBtn.interactable = true;
        goldAni.DoAnim(3, fill.gameObject, ()=> { return; });
    }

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
        base.Hide();
    }

    private void UpdateUI()
    {
 
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void Init()
    {
        //进度条初始化
        fill.fillAmount = GameData.Instance.PlayerInfo.hBDatas[GameData.Instance.PlayerInfo.proIndex].curPro * .01f;

        // Hidden at the start of each Init and revealed by the 2-second timer task.
        nextBtn.gameObject.SetActive(false);
        nextBtn.interactable = true;
        RandomHB(); 

        //2秒后显示下一关按钮
        TimerSystem.Instance.AddTimeTask(() =>
        {
            nextBtn.gameObject.SetActive(true);
        }, 2);

        //加载连队数据
        doubleAward.text = (GameData.Instance.PlayerInfo.doubleIndex - 1).ToString();
        liandui.DOScale(Vector3.one * 1.4f, .75f).OnComplete(() =>
        {
            liandui.DOScale(Vector3.one, .75f).SetDelay(.3f).SetEase(Ease.InOutBack);
            doubleAward.text = GameData.Instance.PlayerInfo.doubleIndex.ToString();
        });

        //加载今日通关奖励红包
        passLevelAward.text = string.Format("+{0}", hbCoin);
       
        //加载今日进度增加数
        doubleAwardExp.text = string.Format("+{0}", doubleAwardFill.ToString("f2"));

        //提现进度总数
        if (GameData.Instance.PlayerInfo.hBDatas[GameData.Instance.PlayerInfo.proIndex].curPro + hbfill + doubleAwardFill >= 100)
        {
            // This branch runs when progress before this win plus its fill reaches 100. For
            // example, curPro 92 + hbfill 5 + doubleAwardFill 3 = 100. The bar then fills
            // completely, and the bar's parent and the cash button pulse.
            fill.DOFillAmount(1, .5f).OnComplete(() =>
            {
                fill.transform.parent.DOScale(Vector3.one * 1.2f, .5f).SetDelay(.25f).OnComplete(() =>
                {
                    fill.transform.parent.DOScale(Vector3.one, .5f).SetDelay(.25f);
                });
                cashBtn.transform.DOScale(Vector3.one * 1.2f, .5f).SetDelay(.25f).OnComplete(() =>
                {
                    cashBtn.transform.DOScale(Vector3.one, .5f).SetDelay(.25f);
                });
            });
            addfill.gameObject.SetActive(false);
            fillAmount.text = 100 + "%";
            fillAmount.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            // AddPro runs after the condition, so the check above uses progress from before this
            // win.
            GameData.Instance.AddPro(hbfill + doubleAwardFill);
        }
        else
        {
            fillAmount.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-35, 0);
            GameData.Instance.AddPro(hbfill + doubleAwardFill);
            addfill.gameObject.SetActive(true);
            fill.DOFillAmount((GameData.Instance.PlayerInfo.hBDatas[GameData.Instance.PlayerInfo.proIndex].curPro) * .01f, .5f).SetDelay(.5f);
        }
        GameData.Instance.AddHbCoin(hbCoin);
        // This tween runs after either branch and reads curPro after AddPro, as does the
        // two-decimal label below.
        fill.DOFillAmount((GameData.Instance.PlayerInfo.hBDatas[GameData.Instance.PlayerInfo.proIndex].curPro) * .01f, .5f).SetDelay(.5f);
        fillAmount.text = GameData.Instance.PlayerInfo.hBDatas[GameData.Instance.PlayerInfo.proIndex].curPro.ToString("f2") + "%";
        // Shows the combined gain, for example "+8.00%".
        addfill.text = "+" + (hbfill + doubleAwardFill).ToString("f2")+"%";
        addfill.transform.DOScale(Vector3.one * 1.4f, 1).SetDelay(.2f).OnComplete(() =>
        {
            addfill.transform.DOScale(Vector3.one, .5f);
        });
    }

    public void RandomHB()
    {
        hbCoin = GameData.Instance.RandomCoin();
        Debug.Log("hbCoin" + hbCoin);
        hbfill = GameData.Instance.RandomPassHB();
        // doubleAwardFill is hbfill × doubleIndex × 0.3. With hbfill 5 and doubleIndex 2 it is
        // 3.0.
        doubleAwardFill = hbfill * (GameData.Instance.PlayerInfo.doubleIndex * 0.3f);
        Debug.Log("hbfill" + hbfill);
    }

    /// <summary>
    /// Returns true at the first entry with curPro ≥ 100 and isGet false. If no entry matches,
    /// including when the array is empty, it returns false.
    /// </summary>
    public bool CanCashHBJD()
    {
        for (int i = 0; i < GameData.Instance.PlayerInfo.hBDatas.Length; i++)
        {
            if (GameData.Instance.PlayerInfo.hBDatas[i].curPro >= 100 && !GameData.Instance.PlayerInfo.hBDatas[i].isGet)
            {
                return true;
            }
        }
        return false;
    }

    public void UpDateHB()
    {
        CanCashHBJD();
    }
}
