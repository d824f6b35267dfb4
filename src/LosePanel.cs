/*
 * Level-failed panel with two layouts. Show(ShowType) first resets everything through Init, turns
 * on part1 or part2 (part2 also gets the exit button), then runs Show, which shows a message ad
 * and writes the percentage text. Revive replays the level through Again, while the next and exit
 * buttons both skip ahead to the next level. Hide removes the message ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class LosePanel : UIBase
{
    //-------------分割-------------
    [Header("Part1")]
    public Transform part1;
    public Button nextBtn;

    //-------------分割-------------
    [Header("Part2")]
    public Transform part2;
    public Button reviveBtn;
    public Text info;

    //----------------分割--------------
    [Header("退出按钮")]
    public Transform closeParent;
    public float secCountdown;
    public Text tipText;
    public Button exitBtn;
    void Start()
    {
        nextBtn.onClick.AddListener(NextQuesTion);
        reviveBtn.onClick.AddListener(Revive);
        exitBtn.onClick.AddListener(NextQuesTion);
        UIManager.Instance.ButtonAddSound(transform);
    }

    private void Revive()
    {
        UIManager.Instance.Show<GamePanel>();
        MonoSingleton<BattleManger>.Instance.Again();
        Hide();
    }

    private void NextQuesTion()
    {
        ControlsBase<AdControl>.Instance.Parameter("level_fail_half");
        // Skipping records the failure, advances the level and loads the next one before hiding.
        // The saved event therefore carries the level number after it has been advanced.
        Singleton2<GameData>.Instance.AddDoubleIndex(true,0);
        Singleton2<GameData>.Instance.AddLevel();
        UIManager.Instance.Show<GamePanel>();
        MonoSingleton<BattleManger>.Instance.NextLevel();
        Hide();
        Singleton2<GameData>.Instance.SaveMai("level_fail_next", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
    }

    private void Update()
    {
        
    }

    public void Show(ShowType showType)
    {
        Init();
        if (showType == ShowType.openType1)
        {
            part1.gameObject.SetActive(true);
        }
        else if (showType == ShowType.openType2)
        {
            part2.gameObject.SetActive(true);
            exitBtn.gameObject.SetActive(true);
        }
        Show();
    }

    public override void Show()
    {
        ControlsBase<AdControl>.Instance.ShowMessageAdWithDP("msg", null);
        base.Show();
        // Each doubleIndex step is worth ten percent, so a value of 5 shows as 50%.
        info.text = Singleton2<GameData>.Instance.PlayerInfo.doubleIndex*10+"%";

    }

    public override void Hide()
    {
        ControlsBase<AdControl>.Instance.HideMessageAd();
        base.Hide();
    }

    private void ShowExitBtn()
    {
        closeParent.GetChild(0).gameObject.SetActive(true);
    }


    /// <summary>
    /// Shows secCountdown rounded up, so 2.3 remaining seconds reads 3. Init sets the starting
    /// value to 3.
    /// </summary>
    public void TweenUpdate()
    {
        tipText.text = Mathf.CeilToInt(secCountdown).ToString();
    }

    /// <summary>
    /// Ends the countdown by hiding the first child of closeParent and showing the exit button.
    /// </summary>
    public void TweenCallBack()
    {
        closeParent.GetChild(0).gameObject.SetActive(false);
        exitBtn.gameObject.SetActive(true);
    }

    public void Init()
    {
        part1.gameObject.SetActive(false);
        part2.gameObject.SetActive(false);
        closeParent.gameObject.SetActive(false);
        exitBtn.gameObject.SetActive(false);
        secCountdown = 3;
    }
}
