/*
 * One row of a progress-reward list, bound to a GetFillConfig row. InitItem fills the icon and
 * texts, and it sends an analytics event once the player's level has reached the row's unlock
 * level. A click grants the reward only when the level is above UnlockLevel and, for any row but
 * Id 1, the previous row's flag is set. A grant records the row in GameData, passes AddFill to
 * PopupPanel.hbFill3, opens the fill popup and broadcasts event 103.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetFillItem : MonoBehaviour
{
    public Image icon;
    public Text levelInfo;
    public Text addFillText;
    public Button getFillBtn;
    public EasyExcelGenerated.GetFillConfig getFillConfig;
    public CanvasGroup canvasGroup;
     
    void Start()
    {
        getFillBtn.onClick.AddListener(GetFillClick);
    }

    private void GetFillClick()
    {
        // This test is strict, unlike the >= in InitItem. With Level 10 and UnlockLevel 10 the row
        // shows as achieved, but clicking gives the "not met" tip.
        if (GameData.Instance.PlayerInfo.Level >getFillConfig.UnlockLevel)
        {
            if (getFillConfig.Id!=1)
            {
                // Ids start at 1, so Id-1 is this row's index and Id-1-1 is the row before it. Id
                // 3 checks index 1, which is Id 2's flag.
                if (GameData.Instance.PlayerInfo.IsGetHbfill[getFillConfig.Id-1-1])
                {
                    GameData.Instance.SetGetHBFill(getFillConfig.Id);
                    PopupPanel.hbFill3 = getFillConfig.AddFill;
                    UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getFillPop);
                    GameData.Instance.SaveMai("jindu_get", getFillConfig.UnlockLevel.ToString());
                    EventSystem.Broadcast(103, null);

                }
                else
                {
                    BattleManger.Instance.ShowTip("请先完成上一档提现任务");
                }

            }
            else
            {
                // Id 1 has no earlier row, so no chain check is made here, and this path sends no
                // "jindu_get" event.
                GameData.Instance.SetGetHBFill(getFillConfig.Id);
                PopupPanel.hbFill3 = getFillConfig.AddFill;
                UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getFillPop);
                EventSystem.Broadcast(103, null);
            }


        }
        else
        {
            BattleManger.Instance.ShowTip("未满足领取条件");
        }
    }

    void Update()
    {

    }

    public void InitItem(EasyExcelGenerated.GetFillConfig t)
    {

        icon.sprite = BattleManger.Instance.defaultTx;
        getFillConfig = t;
        levelInfo.text = string.Format("通过第{0}关",t.UnlockLevel);
        addFillText.text = string.Format("jd+{0}%",t.AddFill);



        // The event fires on every InitItem call while the condition holds, not only the first
        // time.
        if(GameData.Instance.PlayerInfo.Level >= getFillConfig.UnlockLevel)
        {
            GameData.Instance.SaveMai("achieve_jindu", getFillConfig.UnlockLevel.ToString());
        }
    }

    public void RemoveSelf()
    {
        Destroy(transform.gameObject);
    }
}
