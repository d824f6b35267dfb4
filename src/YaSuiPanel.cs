/*
 * Panel listing YaSuiItem rows, created once in Awake from a prefab, with the row count taken from
 * StaticData. Show refreshes each row and the remaining ad count. Each rewarded ad whose callback
 * runs decreases vedioNum, updates the label, adds progress to every row and saves. Hide also
 * refreshes GamePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class YaSuiPanel : UIBase
{
    public Button exitBtn;
    public Button adGetBtn;

    public Text lastTimes;

    public Transform content;

    private void Awake()
    {
        exitBtn.onClick.AddListener(ClosePanel);
        adGetBtn.onClick.AddListener(AdGetClick);

        CloneItem();

        UIManager.Instance.ButtonAddSound(transform);
    }

    private void AdGetClick()
    {
        if (GameData.Instance.PlayerInfo.vedioNum> 0)
        {
            AdControl.Instance.ShowRwAd("ysq_video", () =>
            {
                // The count drops only inside the ad callback, so an ad that never calls back
                // costs nothing.
                GameData.Instance.PlayerInfo.vedioNum--;
                lastTimes.text = GameData.Instance.PlayerInfo.vedioNum.ToString();
                AddItemFill();
            });
        }
        else
        {
            BattleManger.Instance.ShowTip("今日抽奖次数已完");
        }

        // Sent on every click, ad or not, with the value 10 minus the remaining count. With 7 left
        // it sends "3".
        GameData.Instance.SaveMai("luckym_video", (10 - GameData.Instance.PlayerInfo.vedioNum).ToString());
    }

    private void CloneItem()
    {
        for (int i = 0; i < StaticData.Instance.GetYSNum(); i++)
        {
            Instantiate(Resources.Load<GameObject>("Prefabs/YaSuiItem"), content);
            // GetChild(i) relies on content being empty before the loop, so that child i is the
            // row just created.
            content.GetChild(i).GetComponent<YaSuiItem>().InitText(i);
        }
        RefeshItem();
    }

    private void RefeshItem()
    {
        if (content.childCount>0)
        {
            for (int i = 0; i < content.childCount; i++)
            {
                var j = i;

              

                content.GetChild(i).GetComponent<YaSuiItem>().InitItem(j);
            }
        }
    }

    private void ClosePanel()
    {
        AdControl.Instance.Parameter("ysq_half");

        Hide();
    }

    void Update()
    {

    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Refresh<GamePanel>();
    }

    public override void Show()
    {
        base.Show();
        RefeshItem();
        lastTimes.text = GameData.Instance.PlayerInfo.vedioNum.ToString();
    }

    /// <summary>
    /// Updates every row first, then saves once.
    /// </summary>
    public void AddItemFill(object o=null)
    {
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).GetComponent<YaSuiItem>().AddPro();
        }
        GameData.Instance.Save();
    }
}
