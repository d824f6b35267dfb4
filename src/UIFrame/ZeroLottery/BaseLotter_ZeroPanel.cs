/*
 * Unity panel that owns the lottery screen's buttons and scroll areas and hands list logic to a
 * BaseLotterZero subclass created in Awake. Start wires the tab, exit, history and rule buttons,
 * then triggers the lotterying tab so that list is built and shown first. The two tab handlers
 * swap sprites, text colours and visible areas, then call into the logic object. The interface
 * methods only forward to that object, except OpenRewardDirPanel, which does nothing here.
 */
using DG.Tweening;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace UIFrame.ZeroLottery
{
    public class BaseLotter_zeroPanel : UIBase,IBaseLotterZero
    {
        [Header("退出按钮")]
        public Button ExitBtn;

        [Header("正在抽奖区域")]
        public Transform LotteryingScroll;
        [Header("我的抽奖区域")]
        public Transform MyLotteryScroll;
        [Header("正在抽奖Content")]
        public Transform LotteryingContent;
        [Header("我的抽奖Content")]
        public Transform MyLotteryContet;

        /// <summary>
        /// Index 0 is the selected-tab sprite and index 1 the unselected one, so the array needs at
        /// least two entries.
        /// </summary>
        [Header("抽奖区域按钮图集")]
        public Sprite[] LotterySprites;
        [Header("正在抽奖按钮")]
        public Button LotteryingBtn;
        [Header("我的抽奖按钮")]
        public Button MyLotteryBtn;
        /// <summary>
        /// Same layout as LotterySprites: index 0 is the selected text colour and index 1 the
        /// unselected one.
        /// </summary>
        [Header("抽奖按钮文本字体颜色")]
        public Color[] LotteryBtnTextColors;
        [Header("心愿区域")]
        public Transform XinyuanArea;

        [Header("中奖记录")]
        public Button HistoryBtn;
        [Header("规则")]
        public Button RuleBtn;

        /// <summary>
        /// Holds the shared list logic; every tab click and forwarded interface call goes through
        /// it.
        /// </summary>
        private BaseLotterZero mBaseLotteryZero;

        private Transform mListItemPrefab;

        [Header("Main")]
        public Transform Main;
        /// <summary>
        /// Unity runs Awake before Start, so the prefab and logic object exist before any button
        /// listener can use them.
        /// </summary>
        private void Awake()
        {
            mListItemPrefab = Resources.Load<Transform>("ZeroLottery/ListItem");
            // Passes the content roots, not the scroll areas, so rows are built under
            // LotteryingContent and MyLotteryContet.
            mBaseLotteryZero = new LotterZeroOverride1(LotteryingContent,MyLotteryContet, mListItemPrefab);
        }
        private void Start()
        {
            // Runs before the listeners below are added, over this panel's whole hierarchy.
            UIManager.Instance.ButtonAddSound(this.transform);
            ExitBtn.onClick.AddListener(()=> {
                // Sends this fixed parameter to the ad control before the panel hides.
                ControlsBase<AdControl>.Instance.Parameter("cdj_half");
                Hide();
            });
            // Selected-tab styling uses index 0 and the other tab index 1; the wish area shows
            // only on this tab.
            LotteryingBtn.onClick.AddListener(() => {
                LotteryingBtn.transform.GetImage().SetImage(LotterySprites[0]);
                MyLotteryBtn.transform.GetImage().SetImage(LotterySprites[1]);
                LotteryingBtn.transform.Find("Text").GetText().color = LotteryBtnTextColors[0];
                MyLotteryBtn.transform.Find("Text").GetText().color = LotteryBtnTextColors[1];
                LotteryingScroll.ShowCanvasGroup();
                MyLotteryScroll.HideCanvasGroup();
                mBaseLotteryZero.LotteryingClick();
                XinyuanArea.ShowCanvasGroup();
            });
            // Mirror of the lotterying handler: styling swaps and the wish area is hidden.
            MyLotteryBtn.onClick.AddListener(()=> {
                LotteryingBtn.transform.GetImage().SetImage(LotterySprites[1]);
                MyLotteryBtn.transform.GetImage().SetImage(LotterySprites[0]);
                MyLotteryBtn.transform.Find("Text").GetText().color = LotteryBtnTextColors[0];
                LotteryingBtn.transform.Find("Text").GetText().color = LotteryBtnTextColors[1];
                LotteryingScroll.HideCanvasGroup();
                MyLotteryScroll.ShowCanvasGroup();
                mBaseLotteryZero.MyLotteryInfoClick();
                XinyuanArea.HideCanvasGroup();
            });
            HistoryBtn.onClick.AddListener(()=> {
                ZeroHistoryPanel.Instance.IsShowIs(true);
            });
            RuleBtn.onClick.AddListener(() => {
                RulePanel.Instance.IsShowThisPanel(true);
            });
            // Simulates a click so the panel opens on the lotterying tab, which also runs that
            // list's one-time build.
            LotteryingBtn.onClick.Invoke();

            // Assumes a child named exactly "Text (2)" under the wish area; a rename would make
            // Find return null.
            var countTimeText = XinyuanArea.Find("Text (2)").GetText();
            // AddTo(this) ties the subscription to this GameObject, so it is disposed when the
            // panel is destroyed.
            CommodityMgr.Instance.CountTimeInfo.Subscribe(v =>
            {
                countTimeText.text = v;
            }).AddTo(this);
        }

        public void BulletinBoard()
        {
            mBaseLotteryZero.BulletinBoard();
        }

        public void ExitBtnLogic()
        {
            mBaseLotteryZero.ExitBtnLogic();
        }

        public void LotteryingClick()
        {
            mBaseLotteryZero.LotteryingClick();
        }

        public void MyLotteryInfoClick()
        {
            mBaseLotteryZero.MyLotteryInfoClick();
        }

        public void RewardRecordClick()
        {
            mBaseLotteryZero.RewardRecordClick();
        }

        public void RuleClick()
        {
            mBaseLotteryZero.RuleClick();
        }

        public void LotteryingAreaUiUpdate(Transform showAreaTrans)
        {
            mBaseLotteryZero.LotteryingAreaUiUpdate(showAreaTrans);
        }

        public void MyLotteryInfoUiUpdate(Transform mtrans)
        {
            mBaseLotteryZero.MyLotteryInfoUiUpdate(mtrans);
        }

        /// <summary>
        /// Has no effect here; rows built by the logic object call the logic object's own version.
        /// </summary>
        public void OpenRewardDirPanel(int id)
        {
            //专属面板预留
        }

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
        }
    }
}
