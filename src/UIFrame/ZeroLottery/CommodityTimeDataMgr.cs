/*
 * Keeps a persistent archive of ended lottery rounds, keyed by each round's time and stored as one
 * object under LocalKey with SaveGamePro. Every public method loads the archive on first use, so
 * callers need no separate setup. AddData writes or overwrites the round at a time and saves at
 * once; GetAllData flattens all rounds into one list of project entries tagged with their round's
 * code; GetDataOnTime looks up a single entry.
 */
using System;
using System.Collections.Generic;
using BayatGames.SaveGamePro;

namespace UIFrame.ZeroLottery
{
    /// <summary>
    /// 每个商品的时间数据
    /// </summary>
    public class CommodityTimeData
    {
        /// <summary>
        /// 唯一key
        /// </summary>
        public DateTime Time;

        /// <summary>
        /// Code issued for the round; GetAllData copies it onto each project entry as RewardCode.
        /// </summary>
        public string TimeCode;

        /// <summary>
        /// 在这个时间内的数据
        /// </summary>
        public CommodityData Data;
    }

    /// <summary>
    /// Wrapper so the whole dictionary is saved and loaded as one value.
    /// </summary>
    public class ComodityAllTimeData
    {
        /// <summary>
        /// 整体的数据信息
        /// </summary>
        public Dictionary<DateTime, CommodityTimeData> mDic;
    }

    /// <summary>
    /// 商品历史管理
    /// </summary>
    public class CommodityTimeDataMgr
    {
        /// <summary>
        /// Save key for the archive; changing it makes earlier saved rounds unreachable.
        /// </summary>
        public static string LocalKey { get; private set; } = "UIFRAME_ZEROLOTTERY_CommodityTimeDataMgr";
        private static ComodityAllTimeData mData;        
        /// <summary>
        /// Set before LoadData runs, and never reset, so the save is read at most once per session.
        /// </summary>
        private static bool mIsInit = false;

        public static void Init()
        {
            mIsInit = true;
            LoadData();
        }

        /// <summary>
        /// 给某个时间增加数据
        /// </summary>
        /// <param name="time"></param>
        /// <param name="data"></param>
        public static void AddData(DateTime time,string code, CommodityData data)
        {
            if (!mIsInit)
            {
                Init();
            }
            // An existing round at the same time has all its fields replaced, so the last write
            // for a time wins.
            CommodityTimeData temp = mData.mDic.TryGet(time);
            if (temp == null)
            {
                temp = new CommodityTimeData();
                temp.Time = time;
                temp.TimeCode = code;
                temp.Data = data;
                mData.mDic.Add(time,temp);
            }
            else
            {
                temp.Time = time;
                temp.TimeCode = code;
                temp.Data = data;
                mData.mDic[time] = temp;
            }
            // The whole archive is rewritten on every add.
            SaveData();
        }
        
        public static List<ProjectAttribute> GetAllData()
        {
            if (!mIsInit)
            {
                Init();
            }
            List<ProjectAttribute> list = new List<ProjectAttribute>();
            // Entries come out round by round in dictionary enumeration order, and within each
            // round in its own dictionary order.
            foreach (var value in mData.mDic)
            {
                foreach (var data in value.Value.Data.mDic_ProjectInfo)
                {
                    // Writes into the stored project objects themselves, so the tag stays on them
                    // and is persisted on the next save.
                    data.Value.RewardCode = value.Value.TimeCode;
                    list.Add(data.Value);
                }
            }
            return list;
        }

        /// <summary>
        /// When no round exists at time, returns null with code null; with a round but no such id,
        /// code is set and the result comes from TryGet.
        /// </summary>
        public static ProjectAttribute GetDataOnTime(DateTime time,int id, out string code)
        {
            if (!mIsInit)
            {
                Init();
            }
            var temp = mData.mDic.TryGet(time);
            if (temp == null)
            {
                code = null;
                return null;
            }
            code = temp.TimeCode;
            return temp.Data.mDic_ProjectInfo.TryGet(id);
        }

        private static void LoadData()
        {
            // A missing save yields an empty archive, never a null one.
            mData = SaveGame.Load<ComodityAllTimeData>(LocalKey);
            if (mData == null)
            {
                mData = new ComodityAllTimeData();
                mData.mDic = new Dictionary<DateTime, CommodityTimeData>();
            }
        }

        public static void SaveData()
        {
            SaveGame.Save(LocalKey, mData);
        }
    }
}
