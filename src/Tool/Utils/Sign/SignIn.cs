/*
 * Tracks daily sign-ins as a saved dictionary of signed dates plus a start date, and turns that
 * record into today's reward slot. There are two counting modes. Order counts signed days, so
 * missed days do not advance the slot. Skip counts calendar days since the start, so the slot
 * advances whether or not the player signed, and missed slots can be listed for back-signing. The
 * stored data and the result object are static, loaded once and shared by every SignIn instance.
 * StartSignIn sets the start date once, AddSignIn and Retroactive record a date and save, and the
 * GetSignInfo methods only read the stored data.
 */
using System;
using System.Collections.Generic;
using BayatGames.SaveGamePro;
using UnityEngine;

namespace Tool.Utils.Sign
{
    public class SignIn : ISignIn
    {
        private static SignIn mSignin;
        /// <summary>
        /// A single result object shared by all instances and returned by the GetSignInfo methods;
        /// each call overwrites it.
        /// </summary>
        static SignInfo mSigninfo = new SignInfo();

        /// <summary>
        /// Static, so it is loaded from storage only by the first instance's LoadData, and later
        /// instances reuse it.
        /// </summary>
        private static SignInfoData mSignInfoData;

        static string LocalKeyBase = "KMJ_PUBLICK_GAME_";

        /// <summary>
        /// OrderDistance is the cycle length in days, 7 by default. IsLoop turns on the
        /// end-of-cycle handling in IsEndSignIn and GetSignInfo_order.
        /// </summary>
        public SignIn(bool isLoop,int morderDistance=7)
        {
            LoadData();
            IsLoop = isLoop;
            OrderDistance = morderDistance;
        }

        #region Implementation of ISignIn

        public bool IsLoop { get; set; }
        public int OrderDistance { get; set; }

        /// <summary>
        /// Without looping, a cycle is never reported as ended; types other than Order and Skip
        /// also return false.
        /// </summary>
        public bool IsEndSignIn(SignInType type) {
            if (!IsLoop) {
                return false;
            }
            if (type==SignInType.Order)
            {
                return GetSignInfo_order().IsCompleteOnceLoop;
            }
            else if (type==SignInType.Skip)
            {
                List<int> noSignIndex;
                return GetSignInfo_Skip(out noSignIndex).IsCompleteOnceLoop;
            }
            return false;
        }
        public void ReStartSignIn() {
            // Moves the start date to today without clearing recorded sign-ins or setting
            // IsSetedStartTime. The change reaches storage only on the next SaveData.
            mSignInfoData.StartTime = GameClock.GetGameTime.GetTimeSpan_day();
        }
        /// <summary>
        /// 获取签到状态,必须是使用SignInType.Order进行签到才有效
        /// </summary>
        /// <returns></returns>
        public SignInfo GetSignInfo_order() {
            DateTime today = GameClock.GetGameTime.GetTimeSpan_day();
            var ishavesignin = mSignInfoData.mDic_Signin_state.ContainsKey(today);
            // A full cycle counts as done once the number of signed dates reaches OrderDistance,
            // for example 7 or more entries with the default distance.
            mSigninfo.IsCompleteOnceLoop = ((mSignInfoData.mDic_Signin_state.Count / OrderDistance) > 0);

            if (ishavesignin)
            {
                mSigninfo.IsHadSingin = true;
                // Today's entry is among those counted, so 3 signed dates including today give
                // slot 3; 7 give 0, which is turned into 7 below.
                mSigninfo.SigninIndex = mSignInfoData.mDic_Signin_state.Count % OrderDistance;
            }
            else
            {
                mSigninfo.IsHadSingin = false;
                //检测是否是第一次使用
                if (today== mSignInfoData.StartTime)
                {
                    // On the start date, with nothing signed yet, the slot is 1.
                    mSigninfo.SigninIndex = 1;
                }
                else
                {
                    // Slot of the next sign-in: 2 signed dates give 3; 6 give 7 % 7 = 0, which
                    // becomes 7 below.
                    mSigninfo.SigninIndex = (mSignInfoData.mDic_Signin_state.Count + 1) % OrderDistance;
                }
            }

            if (mSigninfo.SigninIndex==0)
            {
                mSigninfo.SigninIndex = OrderDistance;
            }

            if (IsLoop)
            {
                // With looping on, once a full cycle is done the result is pinned to the last slot
                // and marked as signed, whatever today's state is.
                if (mSigninfo.IsCompleteOnceLoop)
                {
                    mSigninfo.SigninIndex = OrderDistance;
                    mSigninfo.IsHadSingin = true;
                }
            }

            return mSigninfo;
        }
        /// <summary>
        /// 获取签到状态,必须是使用SignInType.Skip进行签到才有效
        /// </summary>
        /// <returns></returns>
        public SignInfo GetSignInfo_Skip(out List<int> noSignIndex) {
            DateTime today = GameClock.GetGameTime.GetTimeSpan_day();
            var ishavesignin = mSignInfoData.mDic_Signin_state.ContainsKey(today);
            // Skip mode measures calendar days: the cycle counts as done once OrderDistance whole
            // days have passed since the start, for example 7 days after the start with distance
            // 7.
            mSigninfo.IsCompleteOnceLoop = ((today - mSignInfoData.StartTime).Days / OrderDistance) > 0;

            if (ishavesignin)
            {
                mSigninfo.IsHadSingin = true;
                //检测是否是第一次使用
                if (today == mSignInfoData.StartTime)
                {
                    mSigninfo.SigninIndex = 1;
                }
                else
                {
                    // The slot is the 1-based day within the cycle. With distance 7: 2 days after
                    // the start gives 3, 6 days gives 7 % 7 = 0 (turned into 7), and 7 days gives
                    // 1 as a new cycle begins.
                    mSigninfo.SigninIndex = ((today - mSignInfoData.StartTime).Days + 1) % OrderDistance;
                }
            }
            else
            {
                mSigninfo.IsHadSingin = false;
                // Same slot as in the signed case, because Skip mode ignores whether earlier days
                // were signed.
                mSigninfo.SigninIndex = ((today - mSignInfoData.StartTime).Days+1) % OrderDistance;
            }

            if (mSigninfo.SigninIndex == 0)
            {
                mSigninfo.SigninIndex = OrderDistance;
            }

            //遍历检测未签到日期
            noSignIndex = GetNoSignIndex(mSignInfoData.StartTime,today, mSignInfoData.mDic_Signin_state);

            return mSigninfo;
        }
        /// <summary>
        /// 获取本月签到状态: every day of the current month (1 to its last day) to whether it is
        /// signed; today is the day of the month.
        /// </summary>
        public Dictionary<int, bool> GetSignInfo_Month(out int today) {
            DateTime now = GameClock.GetGameTime.GetTimeSpan_day();
            today = now.Day;
            int days = DateTime.DaysInMonth(now.Year, now.Month);
            Dictionary<int, bool> month = new Dictionary<int, bool>(days);
            for (int day = 1; day <= days; day++)
            {
                // Each day is looked up as a midnight DateTime of the current month, so it matches
                // only an entry stored under exactly that value.
                month.Add(day, mSignInfoData.mDic_Signin_state.ContainsKey(new DateTime(now.Year, now.Month, day)));
            }
            return month;
        }

        /// <summary>
        /// 获取本周位签到的日期索引
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="today"></param>
        /// <param name="mdic"></param>
        /// <returns></returns>
        private List<int> GetNoSignIndex(DateTime startTime, DateTime today, Dictionary<DateTime, bool> mdic)
        {
            List<int> mdate = new List<int>(7);

            // oneday is the 1-based calendar day since the start, and cycleNumber is the 0-based
            // cycle that contains today. With distance 7, 9 days after the start gives oneday 10
            // and cycle 1, which covers days 7 to 13 after the start, with today in position 3.
            var oneday = ((today - startTime).Days + 1);
            var cycleNumber = (oneday - 1) / OrderDistance;
            
            //一个单独的起始第一天（当前循环日期段的起始第一天）判断情况
            DateTime TempDateTime = mSignInfoData.StartTime.Date.AddDays(cycleNumber * OrderDistance);
            
            //把循环日期的第一天，到最后一天塞进去
            List<DateTime> mList_weekDateTime = new List<DateTime>(7);
            // Collects every date of the current cycle, starting from its first day, for
            // OrderDistance days.
            for (int i = 0; i < OrderDistance; i++)
            {
                mList_weekDateTime.Add(TempDateTime.AddDays(i));
            }
            
            //判断哪些日期没有签到
            for (int i = 0; i < mList_weekDateTime.Count; i++)
            {
                // Today is never listed, and neither is any date that has an entry; dates later in
                // the cycle than today have no entry yet, so they are listed too.
                if ((mList_weekDateTime[i] != today)&&(!mdic.ContainsKey(mList_weekDateTime[i])))
                {
                    // Positions are 1-based, matching SigninIndex.
                    int index = i + 1;
                    mdate.Add(index);
                }
            }

            return mdate;
        }

        /// <summary>
        /// 补签
        /// </summary>
        /// <param name="dateTime"></param>
        public void Retroactive(DateTime dateTime) {
            DateTime today = GameClock.GetGameTime.GetTimeSpan_day();
            // Only dates strictly before today are accepted; today itself is refused as well.
            if (dateTime>=today)
            {
                Debug.LogWarning("补签失败:补签日期大于当前日期");
                return;
            }

            AddSignIn(dateTime);
        }
        /// <summary>
        /// 开始签到功能
        /// </summary>
        public void StartSignIn() {
            // Runs only once: after the flag is set, further calls warn and return, and only
            // ReStartSignIn moves the start date. The flag and date reach storage with the next
            // SaveData, such as the one inside AddSignIn.
            if (mSignInfoData.IsSetedStartTime)
            {
                Debug.LogWarning("已经设置过签到初始时间,如果需要更改,ReStartSignIn()");
                return;
            }
            var now = GameClock.GetGameTime.GetTimeSpan_day();
            mSignInfoData.StartTime = now;
            mSignInfoData.IsSetedStartTime = true;
        }

        #endregion

        #region dataManager
        /// <summary>
        /// 加载签到数据
        /// </summary>
        public void LoadData() {
            // Loads only once per process because the data is static. It also fills in a missing
            // object or dictionary, so the other members can assume both exist.
            if (mSignInfoData!=null)
            {
                return;
            }
            mSignInfoData = SaveGame.Load<SignInfoData>(GetLocakKey("SigninInfo"));
            if (mSignInfoData == null)
            {
                mSignInfoData = new SignInfoData();
            }
            if (mSignInfoData.mDic_Signin_state==null)
            {
                mSignInfoData.mDic_Signin_state = new Dictionary<DateTime, bool>();
            }
        }
        /// <summary>
        /// 增加一次签到
        /// </summary>
        /// <param name="time"></param>
        public void AddSignIn(DateTime time) {
            // The date goes through GetTimeSpan_day, the same conversion the readers apply to
            // today, so stored keys and lookups match. Each sign-in is saved immediately.
            mSignInfoData.mDic_Signin_state.AddData(time.GetTimeSpan_day(), true);

            SaveData();
        }
        /// <summary>
        /// 保存签到情况到本地中
        /// </summary>
        public void SaveData() {
            SaveGame.Save(GetLocakKey("SigninInfo"), mSignInfoData);
        }

        static string GetLocakKey(string key) {
            // The storage key is the fixed prefix followed by the given name.
            return LocalKeyBase + key;
        }

        

        #endregion
    }

    /// <summary>
    /// Result of GetSignInfo_order or GetSignInfo_Skip. SignIn reuses one instance, so its fields
    /// change on the next call.
    /// </summary>
    public class SignInfo
    {
        /// <summary>
        /// 签到资料,可以判断今日需要领取第几个签到的礼品 ,当返回数字 >0 时
        /// 表示今日可以领取
        /// </summary>
        public int SigninIndex;
        /// <summary>
        /// 是否今天已经已经签到
        /// </summary>
        public bool IsHadSingin;
        /// <summary>
        /// 是否签到已经完成了
        /// </summary>
        public bool IsCompleteOnceLoop;
    }
    /// <summary>
    /// Serializable form saved through SaveGame under the SigninInfo key; IsSetedStartTime records
    /// that StartSignIn has run.
    /// </summary>
    [Serializable]
    public class SignInfoData
    {
        public bool IsSetedStartTime;
        public DateTime StartTime;

        /*
           * DateTime：日期
           * bool : 是否完成签到true = 完成
           * 
           */
        public Dictionary<DateTime,bool> mDic_Signin_state;
    }
}
