/*
 * Holds the player's current-round prize data. The base class supplies do-nothing virtual methods;
 * PlayerLotteryDataInfo2 persists one CommodityData under Key with SaveGamePro, seeding one
 * zero-count entry per configured prize the first time. ResetData clears every prize's codes and
 * stamps the next draw time, which ZeroLotteryData compares against to detect a finished round.
 * UpdateData changes memory only; saving is left to the caller.
 */
using BayatGames.SaveGamePro;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
namespace UIFrame.ZeroLottery
{
    public class PlayerLotteryDataInfo:IPlayerLotteryDataInfo
    {
        /// <summary>
        /// 自己的抽奖信息数据
        /// </summary>
        public CommodityData mData;
        /// <summary>
        /// The base versions return null or default values, so only a subclass gives real data.
        /// </summary>
        virtual public List<ProjectAttribute> GetAllData()
        {
            return null;
        }

        virtual public ProjectAttribute GetData(int id)
        {
            return null;
        }

        virtual public DateTime GetOpenRewardTime()
        {
            return default(DateTime);
        }

        virtual public void LoadData()
        {

        }

        virtual public void ResetData()
        {

        }

        virtual public void SaveData()
        {

        }

        virtual public DateTime GetLocakDataTime() 
        {
            return default(DateTime);
        }


        virtual public void UpdateData(int id, ProjectAttribute attribute)
        {

        }

    }

    public class PlayerLotteryDataInfo2 : PlayerLotteryDataInfo
    {
        public static string Key { get; private set; } = "GAME_ZEROLOTTER_MDATASETTING";

        /// <summary>
        /// Loads (or seeds and saves) data as soon as an instance is built.
        /// </summary>
        public PlayerLotteryDataInfo2()
        {
            LoadData();
        }

        public override void LoadData()
        {
            mData = SaveGame.Load<CommodityData>(Key);

            // A new save starts with NowDateTime at its default value, which never matches a real
            // draw time.
            if (mData == null)
            {
                mData = new CommodityData();
                mData.mDic_ProjectInfo = new Dictionary<int, ProjectAttribute>();
                foreach (var info in ZeroConfigInfo.GetAllInfo())
                {
                    mData.mDic_ProjectInfo.Add(info.id, new ProjectAttribute()
                    {
                        ID = info.id,
                        Name=info.name,
                        LotteryYards = 0,
                        LotteryProb = 0,
                        MaxYards = info.maxGet,
                        LotteryCode = new List<string>(),
                    });
                }
            }
            // Saves even after a successful load, so a new seed is written at once.
            SaveData();
        }

        public override void SaveData()
        {
            SaveGame.Save(Key, mData);
        }

        /// <summary>
        /// Adds an unknown id or replaces a known one; nothing is saved here.
        /// </summary>
        public override void UpdateData(int id, ProjectAttribute attribute)
        {
            if (!mData.mDic_ProjectInfo.ContainsKey(id))
            {
                mData.mDic_ProjectInfo.Add(id, attribute);
            }
            else
            {
                mData.mDic_ProjectInfo[id] = attribute;
            }
        }

        /// <summary>
        /// Counts, codes and each prize's open time are reset in place; the stored round time then
        /// becomes the next draw time, so the round looks current until that time passes.
        /// </summary>
        public override void ResetData()
        {
            Debug.LogError("重置数据");
            foreach (var value in mData.mDic_ProjectInfo)
            {
                value.Value.LotteryYards = 0;
                value.Value.LotteryCode.Clear();
                value.Value.OpenRewardTime = GetOpenRewardTime();
            }
            mData.NowDateTime = GetOpenRewardTime();
            SaveData();
        }

        public override ProjectAttribute GetData(int id)
        {
            return mData.mDic_ProjectInfo.TryGet(id);
        }

        public override List<ProjectAttribute> GetAllData()
        {
            var temp = new List<ProjectAttribute>(mData.mDic_ProjectInfo.Count);
            foreach (var value in mData.mDic_ProjectInfo)
            {
                temp.Add(value.Value);
            }
            return temp;
        }

        /// <summary>
        /// The stored round time that ZeroLotteryData.InitDateTime compares with the next draw
        /// time.
        /// </summary>
        public override DateTime GetLocakDataTime()
        {
            return mData.NowDateTime;
        }

        /// <summary>
        /// Next draw time from the game clock: hours 0 to 11 give 12:00 today, 12 to 19 give 20:00
        /// today, and the rest give 12:00 tomorrow.
        /// </summary>
        public override DateTime GetOpenRewardTime()
        {
            DateTime _todayData = GameClock.GetGameTime;
            if (_todayData.Hour < 12)
            {
                return new DateTime(_todayData.Year, _todayData.Month, _todayData.Day, 12, 0, 0, 0);
            }
            else if (_todayData.Hour < 20)
            {
                return new DateTime(_todayData.Year, _todayData.Month, _todayData.Day, 20, 0, 0, 0);
            }
            else
            {
                // AddDays handles month and year rollover, so 21:00 on 31 December gives 12:00 on
                // 1 January.
                return new DateTime(_todayData.Year, _todayData.Month, _todayData.Day, 12, 0, 0, 0).AddDays(1);
            }
        }
    }
}
