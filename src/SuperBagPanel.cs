/*
 * Red-packet bag popup, opened from the main screen (OpenTypes 1) or after clearing a level
 * (OpenTypes 2). Callers must set the static OpenTypes before Show. Show sets which child objects
 * are visible from the new-player-guide flag and reveals the close button after 3 seconds. While
 * the guide is unfinished, opening grants a fixed 3000 coins and 100 fill with no ad. Otherwise a
 * rewarded ad runs, and its callback rolls amounts with RandomHB, copies them into PopupPanel's
 * static fields and opens the fill popup. Closing from the level-clear path goes on to the next
 * level.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包袋
/// </summary>
public class SuperBagPanel : UIBase
{
    //1代表主界面红包袋，2代表通关红包
    public static int OpenTypes=-1;
    public Transform newPeopleTitle;
    public Button openBtn;
    public Button closeBtn;

    public int hbCoin;
    public float hbfill;
    public RectTransform step2;
    public Transform zsbb;

    void Start()
    {
        openBtn.onClick.AddListener(OpenPanel);
        closeBtn.onClick.AddListener(ClosePanel);
        UIManager.Instance.ButtonAddSound(transform);
    }

    /// <summary>
    /// 关闭按钮处理逻辑
    /// </summary>
    private void ClosePanel()
    {
        // When OpenTypes is neither 1 nor 2, including its initial -1, the close button does
        // nothing.
        if (OpenTypes==1)
        {
            Hide();
        }
        else if(OpenTypes==2)
        {
            AdControl.Instance.Parameter("level_win");
            UIManager.Instance.GetBase<MainPanel>().closeBigNum++;
            UIManager.Instance.Show<GamePanel>();
            BattleManger.Instance.NextLevel();
            Hide();
        }
    }
    /// <summary>
    /// 打开逻辑
    /// </summary>
    private void OpenPanel()
    {
        //判空新手引导
        if (GameData.Instance.PlayerInfo.isEndNewPeopleGuide==false)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            newPeopleTitle.gameObject.SetActive(false);
            hbCoin = 3000;
            hbfill = 100;
            PopupPanel.hbCoin = hbCoin;
            PopupPanel.hbFill = hbfill;

            //1不显示按钮
            PopupPanel.closeType = 1;
            UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.gethbFillPop);
            // The guide path also advances the level and sets the new-player bag flag, then saves
            // so both persist.
            GameData.Instance.AddLevel();
            GameData.Instance.PlayerInfo.isGetNewPeopleBag = true;
            GameData.Instance.Save();

            Hide();
            return;
        }


        // Both events are sent on every non-guide click before the ad starts, whether or not its
        // callback later runs.
        GameData.Instance.SaveMai("superhb_click", GameData.Instance.PlayerInfo.Level.ToString());
        GameData.Instance.SaveMai("superhb_get", GameData.Instance.PlayerInfo.Level.ToString());
        if (OpenTypes==1)
        {
            // The amounts are rolled and handed to PopupPanel only inside the ad callback. If the
            // callback never runs, the panel stays open with nothing granted.
            AdControl.Instance.ShowRwAd("hbfd_video",()=> {

                RandomHB();

                PopupPanel.hbCoin = hbCoin;
                PopupPanel.hbFill = hbfill;

                // The main-screen path passes closeType 2, while the level-clear and guide paths
                // pass 1. PopupPanel reads this value.
                PopupPanel.closeType = 2;
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.gethbFillPop);

                Debug.Log("主界面");
                Hide();
                GameData.Instance.SaveMai("fortune_get", GameData.Instance.PlayerInfo.Level.ToString());

            });
        }
        else if (OpenTypes==2)
        {
            AdControl.Instance.ShowRwAd("level3_hb_video",()=> {

                RandomHB();

                PopupPanel.hbCoin = hbCoin;
                PopupPanel.hbFill = hbfill;

                //1不显示按钮
                PopupPanel.closeType = 1;
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.gethbFillPop);

                Hide();
                Debug.Log("通关");

            });
        }
    }
    void Update()
    {

    }

    public override void Show()
    {
        // Child 1 and the title are reset on every Show, then the guide branch turns the title
        // back on or the else branch turns child 1 back on.
        transform.GetChild(1).gameObject.SetActive(false);
        newPeopleTitle.gameObject.SetActive(false);
        zsbb.gameObject.SetActive(true);

        if (OpenTypes==1)
        {
            // zsbb is shown by default and hidden only for the main-screen opening.
            zsbb.gameObject.SetActive(false);

        }
        
        //判空新手引导
        if (GameData.Instance.PlayerInfo.isEndNewPeopleGuide==false)
        {
            // The guide highlights step2 and places the tip text 290 units below its anchor.
            UIManager.Instance.GetBase<UIGuidePanel>().ShowGuideView(step2, "点击按钮获得红包进度", new Vector2(0,-290));
            UIManager.Instance.GetBase<UIGuidePanel>().StartFingerAnim(step2.transform);
            newPeopleTitle.gameObject.SetActive(true);
        }

        else
        {
            transform.GetChild(1).gameObject.SetActive(true);
            AdControl.Instance.UMStatistics("superhb_show", GameData.Instance.PlayerInfo.Level.ToString());
        }

        base.Show();
        AudioController.Play("奖励时刻");
        // The close button is hidden first, then a timer task turns it back on after 3 seconds.
        closeBtn.gameObject.SetActive(false);
        TimerSystem.Instance.AddTimeTask(() =>
        {
            closeBtn.gameObject.SetActive(true);
        }, 3);
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Only fills the two fields. Callers copy them to PopupPanel afterwards.
    /// </summary>
    public void RandomHB()
    {
        hbCoin = GameData.Instance.MaxRandomCoin();
        hbfill = GameData.Instance.RandomVDHB();
    }
}
