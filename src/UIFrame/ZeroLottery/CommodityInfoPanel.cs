/*
 * Drives the detail panel for one lottery commodity. SetUIPanel loads the commodity record from
 * CommodityMgr, picks its sprite and side buttons, wires the rewarded-ad button, and fills the
 * code slots and reward code. The issued-ticket count comes from GetSenderCode, which sums random
 * per-minute steps, caches the result per minute in mDic_time_value and saves it to CommodityMgr's
 * day data; UpdateUIColde then draws it as a fill bar and text. Start keeps an open panel current
 * by rebuilding it on each change of the game-time note and recounting once a minute. This panel
 * and ZerolotteryRewardPanel reach each other through their static Instance fields.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace UIFrame.ZeroLottery
{
    public class CommodityInfoPanel : MonoBehaviour
    {
        /// <summary>
        /// Inspector-set widgets and sprite sets; CommoditySprites is indexed by commodity ID minus
        /// one, and RewardCodeBgSprites by slot state, with 0 for an empty slot and 1 for a filled
        /// one.
        /// </summary>
        [Serializable]
        public class UIAttribute
        {
            [Header("关闭按钮")]
            public Button CloseBtn;

            [Header("商品描述")]
            public Text CommodityDir;

            [Header("商品Icon")]
            public Image CommodityIcon;

            [Header("商品品牌Icon")]
            public Image CommodityBrand;

            [Header("已发出文本")]
            public Text HadSendCodeInfo;

            [Header("开奖倒计时")]
            public Text CountDownTime;

            [Header("进度条")]
            public Image SliderValue;

            [Header("抽奖按钮")]
            public Button ClickBtn;

            [Header("未中奖按钮")]
            public Transform NoRewardBtn;

            [Header("提升中奖率按钮")]
            public Button UpClickBtn;

            [Header("待开奖")]
            public Transform DelayOpenRewrad;

            [Header("抽奖码显示区域")]
            public Transform CodeShowArea;

            [Header("中奖码")]
            public Text RewardCode;

            [Header("中奖码背景图集")]
            public Sprite[] RewardCodeBgSprites;

            [Header("商品背景图")]
            public Sprite[] CommoditySprites;
        }

        public UIAttribute mUIAttribute;
        /// <summary>
        /// Set in Awake to the most recently awoken panel; ZerolotteryRewardPanel uses it to reopen
        /// this panel.
        /// </summary>
        public static CommodityInfoPanel Instance;

        /// <summary>
        /// Game ID from the last SetUIPanel call; while it is still null or empty, Start's
        /// game-time handler skips the rebuild.
        /// </summary>
        private string mShowingGameID;

        /// <summary>
        /// Issued counts keyed by game time cut to the whole minute, so repeat calculations within
        /// one minute give the first value rather than a new random one.
        /// </summary>
        private Dictionary<DateTime, int> mDic_time_value = new Dictionary<DateTime, int>();
        /// <summary>
        /// Read by the countdown subscription on each emission; false for finished games, so their
        /// countdown text stays cleared.
        /// </summary>
        private bool mIsShowCountTime = true;
        [Header("签到")]
        public Button signBtn;
        [Header("转盘")]
        public Button turnBtn;


        private void Awake()
        {
            Instance = this;

            // Both handlers open the same PopupPanel with phoneType, which only SetUIPanel
            // assigns, for commodity IDs 1 and 2; for other IDs both buttons are hidden.
            signBtn.onClick.AddListener(OpenSignPaper);
            turnBtn.onClick.AddListener(OpenTurnPaper);
        }

        void OpenTurnPaper()
        {
            Debug.Log("打开转盘抽奖券");
            UIManager.Instance.GetBase<PopupPanel>().Show1(phoneType, "转盘");
        }

        void OpenSignPaper()
        {
            Debug.Log("打开签到抽奖券");
            UIManager.Instance.GetBase<PopupPanel>().Show1(phoneType,"签到");
        }
        public string phoneType;
        private void Start()
        {
          
            UIExtension.HideCanvasGroup(transform);
            // Each change of the game-time note re-binds the countdown and close handlers and
            // rebuilds the panel for the game already shown, so an open panel follows a round
            // change.
            CommodityMgr.Instance.NowGameTimeNote.Subscribe(value =>
            {
                SetCountTime();
                SetCloseBtn();

                if (mShowingGameID.IsNullOrEmpty() == false)
                {
                    SetUIPanel(mShowingGameID);
                }
            }).AddTo(this);
            
            // Recounts once a minute, matching the minute cache key in GetSenderCode; before the
            // first SetUIPanel call mShowingInfo is null and UpdateCode returns at once.
            IObservable<long> totals = Observable.Interval(TimeSpan.FromMinutes(1));
            totals.Subscribe(_ =>
            {
                UpdateCode(mShowingInfo);
            }).AddTo(this);

        }

        /// <summary>
        /// Record from the last SetUIPanel call; the ad callback reloads the record into its own
        /// captured variable, not into this field.
        /// </summary>
        private CommodityAttribute mShowingInfo;
        /// <summary>
        /// Last issued count and cap from UpdateCode; the ad callback shows one ticket more without
        /// changing this field.
        /// </summary>
        private int mNowCode;
        private int mNowMaxCode;
        /// <summary>
        /// Minute key of the last GetSenderCode call; UpdateUIColde records the shown count under
        /// it.
        /// </summary>
        private DateTime nowDateTime;
        /// <summary>
        /// Chooses the counting window. For a finished game it runs from the game-time note to the
        /// game's own time, with the countdown cleared. For the current game it runs from the game
        /// clock to the game-time note, with the countdown shown.
        /// </summary>
        void UpdateCode(CommodityAttribute info)
        {
            if (info == null)
            {
                return;
            }
            int nowCode = 0;
            int MaxCode = 0;
            if (CommodityMgr.Instance.IsHistoryGameID(info.GameID))
            {
                mIsShowCountTime = false;
                mUIAttribute.CountDownTime.text = null;
                nowCode = GetSenderCode(CommodityMgr.Instance.NowGameTimeNote.Value, info.Time.StringToDateTime(), out MaxCode);
                this.mNowCode = nowCode;
                mNowMaxCode = MaxCode;
                UpdateUIColde(mNowCode, mNowMaxCode, 0);
            }
            else
            {
                mIsShowCountTime = true;
                mUIAttribute.CountDownTime.text = CommodityMgr.Instance.CountTimeInfo.Value;
             int   nowCode1 =
                    GetSenderCode(GameClock.GetGameTime, CommodityMgr.Instance.NowGameTimeNote.Value, out MaxCode);
                this.mNowCode = nowCode1;
                mNowMaxCode = MaxCode;
                UpdateUIColde(mNowCode, mNowMaxCode, 0);
            }
        }
        /// <summary>
        /// Adds addvalue to the count and sets the fill to count over cap, e.g. 5040 of 100800
        /// gives 0.05. It records the shown count for the current minute and saves it only when it
        /// differs from the day value, which GetSenderCode's floor check reads.
        /// </summary>
        void UpdateUIColde(int nowcode, int maxcode,int addvalue=0)
        {
            nowcode += addvalue;
            mUIAttribute.SliderValue.fillAmount = nowcode / ((TryParseExtension.IntToFloat(maxcode)));
            mUIAttribute.HadSendCodeInfo.text = string.Format("已发出{0}张奖卷", nowcode);
            mDic_time_value.AddData(nowDateTime, nowcode);

            if (CommodityMgr.Instance.mDayData.CommodityLotteryValue != nowcode)
            {
                CommodityMgr.Instance.mDayData.CommodityLotteryValue = nowcode;
                CommodityMgr.Instance.SaveData();
            }
        }

        /// <summary>
        /// Rebuilds the panel for one game ID; Start's game-time handler and
        /// ZerolotteryRewardPanel's button call it again.
        /// </summary>
        public void SetUIPanel(string gameid)
        {
            mShowingGameID = gameid;

            DateTime nowTime = ZeroLotteryData.Instance.NowDateTime.Value;
            

            CommodityAttribute info = CommodityMgr.Instance.GetData(gameid);
            mShowingInfo = info;
            // The sprite index is the ID minus one, so IDs must run from 1 to the array length; ID
            // 1 uses the first sprite.
            mUIAttribute.CommodityIcon.SetImage(mUIAttribute.CommoditySprites[info.ID-1]);
           
                // Side buttons appear only for IDs 1 and 2, and only when the player holds entries
                // in the matching sign-in or spin list.
                if (info.ID == 1)
                {
                    signBtn.gameObject.SetActive(Singleton2<GameData>.Instance.PlayerInfo.iphoneSign.Count > 0);
                    turnBtn.gameObject.SetActive(Singleton2<GameData>.Instance.PlayerInfo.iphoneTurn.Count > 0);
                    phoneType = "苹果";
                }
                else if (info.ID == 2)
                {
                    signBtn.gameObject.SetActive(Singleton2<GameData>.Instance.PlayerInfo.huaWeiSign.Count > 0);
                    turnBtn.gameObject.SetActive(Singleton2<GameData>.Instance.PlayerInfo.huaWeiTurn.Count > 0);
                    phoneType = "华为";
                }
                else
                {
                    signBtn.gameObject.SetActive(false);
                    turnBtn.gameObject.SetActive(false);
                }

            if (info.ID == 3)
            {
                mUIAttribute.CommodityBrand.transform.ShowCanvasGroup();
            }
            else
            {
                mUIAttribute.CommodityBrand.transform.HideCanvasGroup();
            }

            // IDs 4 and 5 draw at 1.5 times scale; every other ID resets to normal scale.
            if (info.ID == 4 || info.ID==5)
            {
                mUIAttribute.CommodityIcon.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                mUIAttribute.CommodityIcon.transform.localScale = Vector3.one;
            }

            mUIAttribute.CommodityDir.text = string.Format("领取奖励,赢{0}", info.Name);

            // Clearing first keeps repeated SetUIPanel calls from stacking handlers; each call
            // binds the handlers to this call's info.
            mUIAttribute.ClickBtn.onClick.RemoveAllListeners();
            mUIAttribute.UpClickBtn.onClick.RemoveAllListeners();

            // The plain button forwards to the boost button, so both start the same rewarded-ad
            // flow.
            mUIAttribute.ClickBtn.onClick.AddListener(() =>
            {
                mUIAttribute.UpClickBtn.onClick.Invoke();
            });
            mUIAttribute.UpClickBtn.onClick.AddListener(() =>
            {
                // Runs after the rewarded ad. It stops once the code list reaches the game's
                // MaxCode. Otherwise it adds one new code through CommodityMgr and reloads the
                // record, so the slots, the percentage label and the reward popup all show the new
                // list.
                ControlsBase<AdControl>.Instance.ShowRwAd("cdj_video", () =>
                {
                    if (info.mCodeList.Count >= info.MaxCode)
                    {
                        return;
                    }

                    string code = ZeroLotteryData.Instance.GetNewCode(8);
                    CommodityMgr.Instance.UpdateData(info.GameID, code);
                    info = CommodityMgr.Instance.GetData(info.GameID);

                    SetCodeArea(info.mCodeList);
                    // The label is the code count followed by "00%", e.g. 3 codes show 300%.
                    mUIAttribute.UpClickBtn.transform.Find("Text").GetText().text = string.Format("{0}00%", info.mCodeList.Count);

                    ZerolotteryRewardPanel.Instance.IsShowPanel(true);
                    ZerolotteryRewardPanel.Instance.SetPanelInfo(info.GameID, code);

                    if (CommodityMgr.Instance.IsHistoryGameID(info.GameID))
                    {
                        mIsShowCountTime = false;
                    }
                    // Sends an analytics event keyed by commodity name, with the code count over 6
                    // as its value, e.g. "2/6"; names outside these five send nothing.
                    if (info.Name == "iphone12 pro max")
                    {
                        ControlsBase<AdControl>.Instance.UMStatistics("iphone", info.mCodeList.Count.ToString()+"/6");
                    }
                    else if (info.Name == "华为Mate30")
                    {
                        ControlsBase<AdControl>.Instance.UMStatistics("huawei", info.mCodeList.Count.ToString() + "/6");
                    }
                    else if (info.Name == "小米电视")
                    {
                        ControlsBase<AdControl>.Instance.UMStatistics("xiaomi", info.mCodeList.Count.ToString() + "/6");
                    }
                    else if (info.Name == "300元现金")
                    {
                        ControlsBase<AdControl>.Instance.UMStatistics("300cash", info.mCodeList.Count.ToString() + "/6");
                    }
                    else if (info.Name == "100元京东卡")
                    {
                        ControlsBase<AdControl>.Instance.UMStatistics("100jd", info.mCodeList.Count.ToString() + "/6");
                    }
                    // Shows one extra issued ticket for this claim; because the shown count then
                    // differs from the day value, it is also saved.
                    UpdateUIColde(mNowCode, mNowMaxCode,1);
                });






            });
            
            // Button state by code count: with none, only the plain button shows; with one to
            // five, only the boost button shows; with six or more, both hide and the pending-draw
            // marker shows.
            if (info.mCodeList.Count > 0)
            {
                if (info.mCodeList.Count >= 6)
                {
                    mUIAttribute.UpClickBtn.transform.HideCanvasGroup();
                    mUIAttribute.ClickBtn.transform.HideCanvasGroup();
                    mUIAttribute.DelayOpenRewrad.ShowCanvasGroup();
                }
                else
                {
                    mUIAttribute.UpClickBtn.transform.ShowCanvasGroup();
                    mUIAttribute.ClickBtn.transform.HideCanvasGroup();
                    mUIAttribute.DelayOpenRewrad.HideCanvasGroup();
                }
                
            }
            else
            {
                mUIAttribute.UpClickBtn.transform.HideCanvasGroup();
                mUIAttribute.ClickBtn.transform.ShowCanvasGroup();
                mUIAttribute.DelayOpenRewrad.HideCanvasGroup();
            }


            mUIAttribute.UpClickBtn.transform.Find("Text").GetText().text = string.Format("{0}00%", info.mCodeList.Count);
            SetCodeArea(info.mCodeList);
            ShowRewardColde(info);

            // Runs last, so the issued count reflects the game just loaded.
            UpdateCode(mShowingInfo);
        }


        /// <summary>
        /// Returns the issued count and outputs its cap. Time is cut to the whole minute. From
        /// 12:00 to 20:00 the count adds 100–199 for each minute left until targetTime, with a cap
        /// of 100800. From 20:00 to 24:00 it counts to midnight, and from 0:00 to 12:00 to noon,
        /// adding 75–104 per minute with a cap of 96000. Example: at 13:05 with a target of 14:00,
        /// 55 steps give 5500–10945.
        /// </summary>
        int GetSenderCode(DateTime nowTime, DateTime targetTime,out int MaxCode)
        {
            DateTime nowTime1 = new DateTime(nowTime.Year,nowTime.Month,nowTime.Day,nowTime.Hour,nowTime.Minute,0,0);

            int MaxCode1 = 0;
            double deltaT = 0;
            if ((targetTime - nowTime1).TotalSeconds < 0)
            {
                int code = UnityEngine.Random.Range(96000, 100800);
                MaxCode = code;
                MaxCode1 = MaxCode;
            }

            if (12 <= nowTime1.Hour && nowTime1.Hour < 20)
            {
                deltaT = (targetTime - nowTime1).TotalMinutes;
                int value = 0;
                // A zero or negative gap runs no steps, leaving the count at 0.
                for (int i = 0; i < deltaT; i++)
                {
                    value += UnityEngine.Random.Range(100, 200);
                }
                MaxCode = 100800;
                MaxCode1 = value;
            }
            else if (20 <= nowTime1.Hour && nowTime1.Hour < 24)
            {
                DateTime nowDay = new DateTime(nowTime1.Year, nowTime1.Month, nowTime1.Day, 0, 0, 0);
                deltaT = (nowDay.AddDays(1) - nowTime1).TotalMinutes;
                int value = 0;
                for (int i = 0; i < deltaT; i++)
                {
                    value += UnityEngine.Random.Range(75, 105);
                }
                MaxCode = 96000;
                MaxCode1 = value;
            }
            else
            {
                deltaT = (new DateTime(nowTime1.Year, nowTime1.Month, nowTime1.Day, 12, 0, 0) - nowTime1).TotalMinutes;
                int value = 0;
                for (int i = 0; i < deltaT; i++)
                {
                    value += UnityEngine.Random.Range(75, 105);
                }
                MaxCode = 96000;
                MaxCode1 = value;

            }


            // A count below the saved day value becomes that value plus 75–104; the clamp's lower
            // bound of plus 10 never binds, because the smallest step is 75.
            if (MaxCode1 < CommodityMgr.Instance.mDayData.CommodityLotteryValue)
            {
                int value = CommodityMgr.Instance.mDayData.CommodityLotteryValue + UnityEngine.Random.Range(75, 105);
               MaxCode1= UnityEngine.Mathf.Clamp(value, CommodityMgr.Instance.mDayData.CommodityLotteryValue + 10, value);
            }

            if (MaxCode1>MaxCode)
            {
                MaxCode1 = MaxCode;
            }
            // The first result in a minute wins, so later calls in that minute return the same
            // count and the bar holds steady between ticks.
            if (mDic_time_value.ContainsKey(nowTime1))
            {
                MaxCode1 = mDic_time_value[nowTime1];
            }
            else
            {
                mDic_time_value.Add(nowTime1, MaxCode1);
            }

            nowDateTime = nowTime1;

            if (CommodityMgr.Instance.mDayData.CommodityLotteryValue != MaxCode1)
            {
                CommodityMgr.Instance.mDayData.CommodityLotteryValue = MaxCode1;
                CommodityMgr.Instance.SaveData();
            }

            return MaxCode1;
        }
        #region 抽奖码

        private IDisposable mCountTimeSubscription;
        void SetCountTime()
        {
            // Replaces the subscription of the last call.
            mCountTimeSubscription?.Dispose();
            mCountTimeSubscription = CommodityMgr.Instance.CountTimeInfo.Subscribe(value =>
            {
                if (mIsShowCountTime)
                {
                    mUIAttribute.CountDownTime.text = value;
                }
                else
                {
                    mUIAttribute.CountDownTime.text = null;
                }
            }).AddTo(this);
        }

        /// <summary>
        /// Fills the slot children in order. The first codeList.Count slots get the filled
        /// background and their code; the rest get the empty background and cleared text. Codes
        /// beyond the slot count are not shown.
        /// </summary>
        void SetCodeArea(List<string> codeList)
        {
            if (codeList == null)
            {
                return;
            }
            Transform parentTrain = mUIAttribute.CodeShowArea;

            for (int i = 0; i < parentTrain.childCount; i++)
            {
                Transform item = parentTrain.GetChild(i);
                if (i < codeList.Count)
                {
                    item.GetImage().SetImage(mUIAttribute.RewardCodeBgSprites[1]);
                    item.Find("Text").GetText().text = codeList[i];
                }
                else
                {
                    item.GetImage().SetImage(mUIAttribute.RewardCodeBgSprites[0]);
                    item.Find("Text").GetText().text = null;
                }
            }
        }

        void ShowRewardColde(CommodityAttribute info)
        {
            Debug.Log("0元抽奖:"+info.Time+"=="+ CommodityMgr.Instance.NowGameTimeNote.Value.ToString());

            Debug.Log(info.Time.StringToDateTime()== CommodityMgr.Instance.NowGameTimeNote.Value);
            // When the game's time equals the current game-time note, the draw is still pending,
            // so a placeholder text shows and the no-reward button hides; otherwise CommodityMgr's
            // reward code shows with that button.
            if (info.Time.StringToDateTime() == CommodityMgr.Instance.NowGameTimeNote.Value)
            {
              
                mUIAttribute.RewardCode.text = "待公布";

                mUIAttribute.NoRewardBtn.HideCanvasGroup();

                return;
            }
            string code = CommodityMgr.Instance.GetRewardCode(info.GameID);

            mUIAttribute.RewardCode.text = code;
            mUIAttribute.NoRewardBtn.ShowCanvasGroup();

        }

        void SetCloseBtn()
        {
            // Cleared first, because Start calls this on every game-time change.
            mUIAttribute.CloseBtn.onClick.RemoveAllListeners();
            mUIAttribute.CloseBtn.onClick.AddListener(() =>
            {
                IsShowThisPanel(false);
            });
        }
        #endregion
        /// <summary>
        /// Visibility goes through the ShowCanvasGroup and HideCanvasGroup helpers; the GameObject
        /// itself is not deactivated here.
        /// </summary>
        public void IsShowThisPanel(bool isShow)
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
