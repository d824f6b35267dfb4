/*
 * Popup shown after a rewarded ad adds a code: CommodityInfoPanel's ad callback shows it and then
 * passes the game ID and new code to SetPanelInfo. It mirrors CommodityMgr's countdown text, and
 * its main button reopens CommodityInfoPanel for that game ID before hiding itself.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace UIFrame.ZeroLottery
{
    public class ZerolotteryRewardPanel : MonoBehaviour
    {
        [Header("抽奖码展示区域")]
        public Text CodeText;

        [Header("倒计时")]
        public Text CountTime;

        [Header("按钮")]
        public Button Clickbtn;

        [Header("关闭按钮")]
        public Button CloseBtn;

        public static ZerolotteryRewardPanel Instance;
        private void Awake()
        {
            Instance = this;
            // Hidden at startup; it appears only through IsShowPanel(true).
            IsShowPanel(false);
        }

        private void Start()
        {
            CommodityMgr.Instance.CountTimeInfo.Subscribe(value =>
            {
                CountTime.text = string.Format("{0}后开奖",value);
            }).AddTo(this);


            CloseBtn.onClick.AddListener(() =>
            {
                IsShowPanel(false);
            });
            Clickbtn.onClick.AddListener(() =>
            {
                // With no stored game ID, the info panel is shown as it was last built.
                if (mShowingCode.IsNullOrEmpty() == false)
                {
                    CommodityInfoPanel.Instance.SetUIPanel(mShowingCode);
                }
                CommodityInfoPanel.Instance.IsShowThisPanel(true);
                IsShowPanel(false);
            });

        }

        /// <summary>
        /// Holds the game ID from SetPanelInfo, not the code; the code goes only to CodeText.
        /// </summary>
        private string mShowingCode;
        public void SetPanelInfo(string gameid,string code)
        {
            this.mShowingCode = gameid;
            this.CodeText.text = code;
        }
        public void IsShowPanel(bool isShow)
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
