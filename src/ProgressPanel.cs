/*
 * Shows the player's red-packet coin total with an approximate cash value and a list of red-packet
 * items, and ends the beginner guide the first time the panel is closed. Start builds the item
 * list once from GameData. Each Show refreshes the items and totals and logs a view event.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class ProgressPanel : UIBase
{
    public Text hbCoinText;
    public Text moenyText;
    public Transform hbParent;
    public Button closeBtn;

    //引导
    public RectTransform Guidestep;

    private void Start()
    {
        closeBtn.onClick.AddListener(Hide);
        // Items are created once here; later Show calls only refresh them.
        CloenHB();
    
        UIManager.Instance.ButtonAddSound(transform);
        if (!Singleton2<GameData>.Instance.PlayerInfo.isEndNewPeopleGuide)
        {
            UIManager.Instance.GetBase<UIGuidePanel>().ShowGuideView(Guidestep, "点击提现按钮即可提现到账", new Vector2(0, -400));
            UIManager.Instance.GetBase<UIGuidePanel>().StartFingerAnim(Guidestep.transform);
        }
    }

    public override void Show()
    {
        base.Show();
        // If Show runs before Start has created the items, this finds no children; CloenHB then
        // refreshes the items itself once they exist.
        RefreshHBList();
        UpdataUI();
        Singleton2<GameData>.Instance.SaveMai("withdraw_showp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        ControlsBase<AdControl>.Instance.UMStatistics("withdraw_showu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    public void UpdataUI()
    {
        hbCoinText.text = Singleton2<GameData>.Instance.PlayerInfo.hbCoin.ToString();

        // Divides by 10000, so 12345 coins shows "≈1.23".
        moenyText.text = "≈" + (Singleton2<GameData>.Instance.PlayerInfo.hbCoin / 10000f).ToString("F2");
    }

    public override void Refresh()
    {
        UpdataUI();
        base.Refresh();
    }

    /// <summary>
    /// Closing during the unfinished guide ends the guide, hides GamePanel and opens MainPanel;
    /// otherwise GamePanel is refreshed.
    /// </summary>
    public override void Hide()
    {
        //新手引导没有完成
        if (!Singleton2<GameData>.Instance.PlayerInfo.isEndNewPeopleGuide)
        {
            //完成新手引导
            Singleton2<GameData>.Instance.EndNewPeopleGuide();
            UIManager.Instance.GetBase<UIGuidePanel>().CloseGuideView();
            UIManager.Instance.GetBase<GamePanel>().Hide();
            UIManager.Instance.Show<MainPanel>();
        }
        else
        {
            UIManager.Instance.Refresh<GamePanel>();
        }

        base.Hide();
    }
    
    public void CloenHB()
    {
        for (int i = 0; i < Singleton2<GameData>.Instance.GetHBList(); i++)
        {
            //生成对应的红包节点
            GameObject HBElement = Instantiate(Resources.Load<GameObject>("Prefabs/hbItem"), hbParent);
            // Instantiate parents the copy at once, so child i is the item just created as long as
            // hbParent started empty.
            hbParent.GetChild(i).GetComponent<HBItem>().InitHBText(i);
        }
        RefreshHBList();
    }

    /// <summary>
    /// 刷新红包列表
    /// </summary>
    private void RefreshHBList()
    {
        if (hbParent.childCount > 0)
        {
            for (int i = 0; i < hbParent.childCount; i++)
            {
                int index = i;
                hbParent.GetChild(i).GetComponent<HBItem>().RefreshHB(index);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
