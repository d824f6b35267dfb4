/*
 * Drives one entry of a lottery list. SetItemInfo fills in the icon, texts, progress bar and
 * optional timer and stores the click handler. ShowState and IsShowRewardCodeInfo show or hide
 * parts through the canvas-group extensions, and Start wires both buttons to the stored handler.
 * The handler is cleared after its first use, so each SetItemInfo call allows one reported click,
 * from either button.
 */
using System;
using UIFrame.ZeroLottery.UI.Logic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace UIFrame.ZeroLottery
{
    public class ZeroLottery_listItem : MonoBehaviour {

        public ListItemAttribute MListItemAttribute;
        public RewadCodeInfo mRewardCodeInfo;

        private void Start() {
            // The bar starts empty; a later SetItemInfo animates it from its current fill.
            MListItemAttribute.SliderValue.fillAmount = 0;
            // Both buttons pass their own click type to the one stored handler.
            MListItemAttribute.ClickLotteryBtn.onClick.AddListener(() => {
                if (MListItemAttribute.ClickType != null)
                {
                    MListItemAttribute.ClickType(ListItemBtnClickType.ClickLottery);
                    MListItemAttribute.ClickType = null;
                    Debug.Log("点击立即抽奖");
                }
            });
            MListItemAttribute.UpLotteryProbBtn.onClick.AddListener(() =>
            {
                if (MListItemAttribute.ClickType != null)
                {
                    MListItemAttribute.ClickType(ListItemBtnClickType.UpLotteryProb);
                    MListItemAttribute.ClickType = null;
                    Debug.Log("提高中奖率");
                }
            });
        }
        public void SetItemInfo(Sprite icon,string name,string info,float slidervalue,string time,Action<ListItemBtnClickType> btnClickType) {

            MListItemAttribute.Icon.SetImage(icon);
            MListItemAttribute.Name.text = name;
            MListItemAttribute.HaveInfo.text =  info;
            // Tweens the fill to the new value over 0.3 seconds instead of setting it directly.
            MListItemAttribute.SliderValue.DOFillAmount(slidervalue, 0.3f);
            MListItemAttribute.ClickType = btnClickType;
            // A null time hides the timer background. Any other string, even an empty one, shows
            // the background and puts that text in its child named Text.
            if (time!=null)
            {
                MListItemAttribute.TimeBG.ShowCanvasGroup();
                MListItemAttribute.TimeBG.Find("Text").GetText().text = time;
            }
            else
            {
                MListItemAttribute.TimeBG.HideCanvasGroup();
            }

        }
        /// <summary>
        /// Each flag shows or hides one part independently: the up-probability button, the lottery
        /// button, the no-reward icon and the delayed-open icon.
        /// </summary>
        public void ShowState(bool isShowUpBtn,bool isShowClickBtn,bool isShowNoRewardCode,bool isShowDelayOpenIcon)
        {
            if (isShowUpBtn)
            {
                MListItemAttribute.UpLotteryProbBtn.transform.ShowCanvasGroup();
            }
            else
            {
                MListItemAttribute.UpLotteryProbBtn.transform.HideCanvasGroup();
            }
            if (isShowClickBtn)
            {
                MListItemAttribute.ClickLotteryBtn.transform.ShowCanvasGroup();
            }
            else
            {
                MListItemAttribute.ClickLotteryBtn.transform.HideCanvasGroup();
            }
            if (isShowNoRewardCode)
            {
                MListItemAttribute.NoRewardIcon.ShowCanvasGroup();
            }
            else
            {
                MListItemAttribute.NoRewardIcon.HideCanvasGroup();
            }
            if (isShowDelayOpenIcon)
            {
                MListItemAttribute.DelayOpenRewardIcon.ShowCanvasGroup();
            }
            else
            {
                MListItemAttribute.DelayOpenRewardIcon.HideCanvasGroup();
            }
        }
        public void IsShowRewardCodeInfo(bool isShow)
        {
            if (isShow)
            {
                mRewardCodeInfo.ThisTrans.ShowCanvasGroup();
            }
            else
            {
                mRewardCodeInfo.ThisTrans.HideCanvasGroup();
            }
        }
    }
}
