/*
 * Keeps timed countdowns keyed by CountDownType. Each one is stored as the game-clock time it
 * started plus its length in seconds, so the remaining time is computed from the clock rather than
 * ticked down. CountDown starts, extends and stops entries and works out what is left; reading an
 * entry whose remainder has fallen below zero removes it. CountDownMgr is a lazily created
 * singleton that loads the dictionary from SaveGamePro storage when it is constructed and writes
 * it back once a second.
 */
using System;
using System.Collections.Generic;
using BayatGames.SaveGamePro;
using UniRx;
using UnityEngine;

namespace Tool.Utils.CountDown
{
    public class CountDownAttribute
    {
        /// <summary>
        /// 激活时启动时间
        /// </summary>
        public DateTime ActiveTime;
        /// <summary>
        /// 激活时间总秒数
        /// </summary>
        public int AllSeconds;
    }
    public class CountDown
    {
        /// <summary>
        /// Must be assigned before any other member is used; CountDownMgr.LoadData does this and
        /// falls back to an empty dictionary.
        /// </summary>
        public Dictionary<CountDownType, CountDownAttribute> mDic_Type_Seconds;

        /// <summary>
        /// Does nothing if the type is already running, so calling it again neither restarts nor
        /// extends a countdown; AddTime does the extending.
        /// </summary>
        public void Active(CountDownType type, int addSeconds) {
            if (mDic_Type_Seconds.ContainsKey(type))
            {
                return;
            }
            mDic_Type_Seconds.Add(type, new CountDownAttribute() {
                ActiveTime = GameClock.GetGameTime,
                AllSeconds = addSeconds
            });
        }

        public void Stop(CountDownType type) {
            if (!mDic_Type_Seconds.ContainsKey(type))
            {
                return;
            }
            mDic_Type_Seconds.Remove(type);
        }

        /// <summary>
        /// Extends a running countdown by adding to its length and leaves its start time untouched.
        /// For a type that is not running, it starts a new countdown of addSeconds. A negative
        /// value shortens the countdown.
        /// </summary>
        public void AddTime(CountDownType type, int addSeconds) {
            if (!mDic_Type_Seconds.ContainsKey(type))
            {
                Active(type, addSeconds);
                return;
            }

            var model = mDic_Type_Seconds[type];
            model.AllSeconds += addSeconds;
            // CountDownAttribute is a class, so the += above has already changed the stored entry;
            // this line writes back the same reference.
            mDic_Type_Seconds[type] = model;
        }

        /// <summary>
        /// One shared result object: every RemainTime call overwrites and returns it, so a caller
        /// holding an earlier result sees its values change.
        /// </summary>
        RemainInfo mRemainInfo = new RemainInfo();
        private string mDefaultTime = "00:00";

        /// <summary>
        /// Remaining time equals the length minus the whole seconds elapsed since the start.
        /// Example: a 300-second countdown started 120.7 seconds ago gives 120 elapsed (the cast
        /// drops the fraction) and 180 remaining; with fullSlider 300 the ratio is 0.6.
        /// </summary>
        public RemainInfo RemainTime(CountDownType type,float fullSlider)
        {
            if (!mDic_Type_Seconds.ContainsKey(type))
            {
                mRemainInfo.RemainSecons = 0;
                mRemainInfo.RemainTime = mDefaultTime;
                mRemainInfo.RemainSlider = 0;
            }
            else
            {
                //计算剩余时间
                var mModel = mDic_Type_Seconds[type];
                var dis = GameClock.GetGameTime - mModel.ActiveTime;
                var distancesecond = (int)dis.TotalSeconds;
                //当前剩余时间
                mRemainInfo.RemainSecons = mModel.AllSeconds - distancesecond;

                mRemainInfo.RemainTime = TimeExtension.Second_TransFrom_Math(mRemainInfo.RemainSecons);

                mRemainInfo.RemainSlider = mRemainInfo.RemainSecons / fullSlider;
            }

            // Once the remainder drops below zero the entry is removed, so the next call reports 0
            // and the default text. A remainder of exactly 0 keeps the entry. This call still
            // returns the negative value.
            if (mRemainInfo.RemainSecons < 0)
            {
                Stop(type);
            }
            return mRemainInfo;
        }
        
        public class RemainInfo
        {
            /// <summary>
            /// 总共剩余秒数
            /// </summary>
            public int RemainSecons;
            /// <summary>
            /// 剩余时间
            /// </summary>
            public string RemainTime;
            /// <summary>
            /// 剩余时间比例
            /// </summary>
            public float RemainSlider;
        }
        private int mEampSeconds;
        /// <summary>
        /// Same calculation as RemainTime, returning only the seconds and removing the entry once
        /// below zero; fullSlider is not used.
        /// </summary>
        public int RemainTimeSeconds(CountDownType type,float fullSlider) {
            if (!mDic_Type_Seconds.ContainsKey(type))
            {
                mEampSeconds = 0;
            }
            else
            {
                //计算剩余时间
                var mModel = mDic_Type_Seconds[type];
                var dis = GameClock.GetGameTime - mModel.ActiveTime;
                var distancesecond = (int)dis.TotalSeconds;
                //当前剩余时间
                mEampSeconds = mModel.AllSeconds - distancesecond;
            }

            if (mEampSeconds < 0)
            {
                Stop(type);
            }
            return mEampSeconds;
        }
    }
    /// <summary>
    /// 倒计时管理器
    /// 标记了类倒计时的管理器，
    /// More 计算需要的时间是第三方，程序时间，服务器，保存游戏时间
    /// </summary>
    public class CountDownMgr
    {
        private static CountDownMgr mInstance;
        /// <summary>
        /// Created on first access; the constructor then loads saved data and starts the save
        /// timer.
        /// </summary>
        public static CountDownMgr Instance {
            get
            {
                if (mInstance==null)
                {
                    mInstance = new CountDownMgr();
                }
                return mInstance;
            }
        }

        public CountDown mCountDown;
        private string mLocalKey="GAME_TOOL_COUNTTIME";
        public CountDownMgr() {
            mCountDown = new CountDown();
            LoadData();
            // Saves the whole dictionary once a second for the lifetime of the application.
            Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ => {
                SaveData();
            });
        }

        public void Init()
        {
        }
        
        private void LoadData()
        {
            mCountDown.mDic_Type_Seconds = SaveGame.Load<Dictionary<CountDownType, CountDownAttribute>>(mLocalKey);
            // If Load yields null, an empty dictionary is used instead.
            if (mCountDown.mDic_Type_Seconds==null)
            {
                mCountDown.mDic_Type_Seconds = new Dictionary<CountDownType, CountDownAttribute>();
            }
        }
        /// <summary>
        /// 保存倒计时数据
        /// </summary>
        public void SaveData() {
            SaveGame.Save<Dictionary<CountDownType,CountDownAttribute>>(mLocalKey, mCountDown.mDic_Type_Seconds);
        }
    }
}
