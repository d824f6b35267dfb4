/*
 * Lazily created singleton that every lottery UI call goes through: it wraps the saved player data
 * and the code generator, and publishes changes through reactive properties. UpdateData pushes a
 * prize id to PlayerDataUpdateValue after each change so rows subscribed to that id redraw, then
 * saves. The constructor also starts a one-second countdown to the next draw; when it runs out,
 * InitDateTime archives the finished round, resets the player data and restarts the count.
 */
using BayatGames.SaveGamePro;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
namespace UIFrame.ZeroLottery
{
    public class ZeroLotteryData : IPlayerLotteryDataInfo, ILottteryCode
    {
        private static ZeroLotteryData mInstance;
        public static ZeroLotteryData Instance
        {
            get
            {
                // Created on first access; the constructor loads saves and starts the timer, so
                // that first access has side effects.
                if (mInstance==null)
                {
                    mInstance = new ZeroLotteryData();
                }
                return mInstance;
            }
        }

        public PlayerLotteryDataInfo mDataSetting;

        /// <summary>
        /// Carries the id of the prize that just changed; rows compare it with their own id.
        /// </summary>
        public ReactiveProperty<int> PlayerDataUpdateValue=new ReactiveProperty<int>();
        public ReactiveProperty<int> IsCleanTimeData=new ReactiveProperty<int>(0);
        /// <summary>
        /// 洗牌时间
        /// </summary>
        public ReactiveProperty<DateTime> NowDateTime = new ReactiveProperty<DateTime>();
        /// <summary>
        /// 倒计时
        /// </summary>
        public ReactiveProperty<string> CountTimeStrShow = new ReactiveProperty<string>();
        private LotteryCode mLotteryCode;

        /// <summary>
        /// Order matters: InitDateTime needs both the player data and the code generator, since a
        /// finished round gets a new code.
        /// </summary>
        public ZeroLotteryData()
        {
            mDataSetting = new PlayerLotteryDataInfo2();
            mLotteryCode = new LotteryCode();
            InitDateTime();
        }

        public List<string> List_HadCode { get; set; }

        public void Init()
        {

        }

        public ProjectAttribute GetData(int id)
        {
            return mDataSetting.GetData(id);
        }

        public void LoadData()
        {
            mDataSetting.LoadData();
        }

        public void ResetData()
        {
            mDataSetting.ResetData();
        }

        public void SaveData()
        {
            mDataSetting.SaveData();
        }
        /// <summary>
        /// this是否能获得新的抽奖码?
        /// </summary>
        /// <returns></returns>
        public bool IsCanGetNewCode(int id)
        {
            var data=Instance.GetData(id);
            return data.LotteryYards < data.MaxYards;
        }

        /// <summary>
        /// 给抽奖项目增加新的抽奖码
        /// </summary>
        /// <returns></returns>
        public void AddNewCode(int id)
        {
            var data = Instance.GetData(id);
            data.LotteryYards++;
            data.LotteryCode.Add(Instance.GetNewCode(8));
            Instance.UpdateData(id, data);
        }

        private bool isInit = false;
        public void UpdateData(int id, ProjectAttribute attribute)
        {
            // UniRx's ReactiveProperty only notifies on a changed value, so pushing 0 first makes
            // the later id notify even when it matches the last one sent.
            PlayerUpdateMessageSender(0);
            mDataSetting.UpdateData(id, attribute);
            PlayerUpdateMessageSender(id);
            SaveData();
        }

        public void PlayerUpdateMessageSender(int id)
        {
            PlayerDataUpdateValue.Value = id;
        }

        public string GetNewCode(int codeChars=8)
        {
            return mLotteryCode.GetNewCode(codeChars);
        }

        public void LoadLotterCodeLocalData()
        {
            mLotteryCode.LoadLotterCodeLocalData();
        }

        public void SaveLotteryCodeLocalData()
        {
            mLotteryCode.SaveLotteryCodeLocalData();
        }

        public List<ProjectAttribute> GetAllData()
        {
            return mDataSetting.GetAllData();
        }

        public DateTime GetOpenRewardTime()
        {
            return mDataSetting.GetOpenRewardTime();
        }

        /// <summary>
        /// 剩余秒数
        /// </summary>
        public int allSeconds { get; private set; }

        /// <summary>
        /// 初始化时间，包含每天刷新的逻辑
        /// </summary>
        public void InitDateTime()
        {
            // The next draw time from the game clock, which the countdown and round check below
            // use.
            NowDateTime.Value = mDataSetting.GetOpenRewardTime();

            DateTime lockTime = mDataSetting.GetLocakDataTime();
            // A stored round time different from the next draw time means a round has ended: it is
            // archived under its old time with a fresh 10-digit code, then a fresh copy of it (read
            // back from the save) is reset, so the archive keeps its codes. Either way the countdown
            // to the next draw is set below.
            if (NowDateTime.Value != lockTime)
            {
                CommodityTimeDataMgr.AddData(lockTime, GetNewCode(10), mDataSetting.mData);
                mDataSetting.LoadData();
                mDataSetting.ResetData();
                mDataSetting.SaveData();
            }
            {
                DateTime nowDate = GameClock.GetGameTime;
                DateTime refreshDate = NowDateTime.Value;

                // Seconds left until the next draw; the tick below counts this down.
                allSeconds = TimeExtension.GetCountSeconds(refreshDate - nowDate);

                // InitDateTime reruns each time a countdown ends, so this flag keeps the interval
                // subscription to a single one.
                if (!isInit)
                {
                    isInit = true;
                    Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
                    {
                        // At 0 the tick still runs, showing -1, so rollover happens on the tick
                        // after that.
                        if (allSeconds >= 0)
                        {
                            allSeconds -= 1;
                            CountTimeStrShow.Value = TimeExtension.Second_TransFrom_Math(allSeconds);
                        }
                        else
                        {
                            // Recomputes the draw time; the stored round time now differs from it,
                            // so the round is archived and reset and a new countdown starts.
                            InitDateTime();
                        }
                    });

                }
            }
        }
    }
    

    
}
