/*
 * Lists past lottery results in the pre-made children of Content. Start hooks the close and
 * continue buttons to hide the panel, hides it, and re-runs RefreshUI on each change of
 * CommodityMgr's game-time note. RefreshUI copies each history record's icon, name, date, winner
 * avatar, winner name and reward code into one child, and deactivates the unused children.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace UIFrame.ZeroLottery
{
    public class ZeroHistoryPanel : MonoBehaviour
    {
        [Header("Content")]
        public Transform Content;

        [Header("关闭按钮")]
        public Button CloseBtn;

        [Header("继续抽奖按钮")]
        public Button ContinueBtn;

        public static ZeroHistoryPanel Instance;

        private void Awake()
        {
          
            Instance = this;
        }
        private void Start()
        {
            CloseBtn.onClick.AddListener(() =>
            {
                IsShowIs(false);
            });

            IsShowIs(false);
            ContinueBtn.onClick.AddListener(() =>
            {
                IsShowIs(false);
            });


            CommodityMgr.Instance.NowGameTimeNote.Subscribe(_ =>
            {
                RefreshUI();
            });

        }
        

        /// <summary>
        /// Rows are reused, never created, so records beyond the child count are dropped. Example:
        /// 2 records and 5 children fill children 0 and 1 and deactivate 2 to 4.
        /// </summary>
        public void RefreshUI()
        {
            var dataList = CommodityMgr.Instance.GetHistoryLog(2);
            for (int i = 0; i < dataList.Count; i++)
            {
                if (i<  Content.childCount)
                {
                    Transform child = Content.GetChild(i);
                    if (child!=null)
                    {
                        child.gameObject.SetActive(true);
                        ZeroLottery_HistoryItem zl = child.GetComponent<ZeroLottery_HistoryItem>();
                        CommodityAttribute commodity = dataList[i];
                        zl.Icon.SetImage(BaseLotterZero.GetIconSprite(commodity.ID));
                        zl.Name.text = commodity.Name;
                        DateTime dateTime = commodity.Time.StringToDateTime();
                        // The date shows as year.month.day with no zero padding.
                        zl.Time.text = string.Format("{0}.{1}.{2}",dateTime.Year,dateTime.Month,dateTime.Day);
                        CommodityUserData userdata = CommodityMgr.Instance.GetCodeUserInfo(commodity.GameID);
                        // The winner's avatar ID is stored as a string and is parsed before the
                        // avatar lookup.
                        zl.CodeAvatar.SetImage(RandomAvatar.GetAvatarOnID(userdata.AvatarID.TryParseInt()));
                        zl.CodeName.text = userdata.Name;

                        zl.Code.text=CommodityMgr.Instance.GetRewardCode(commodity.GameID);
                    }
                }
                else
                {
                    break;
                }
            }
            // Deactivating the children past the record count keeps stale rows from showing when a
            // refresh returns fewer records.
            int old=Content.childCount- dataList.Count;
            if (old>0)
            {
                for (int i = dataList.Count; i < Content.childCount; i++)
                {
                    Content.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        public void IsShowIs(bool isShow)
        {

            if (isShow)
            {
                transform.ShowCanvasGroup();
            }
            else
            {
                transform.HideCanvasGroup();
            }
        }

     


    }
}
