/*
 * Keeps the rounds of a zero-price prize draw held at 12:00 and 20:00 each day, saves them through
 * SaveGame and counts down to the next draw. AutoRun reaches the singleton at startup once the
 * server clock gives a real date, and construction reads the config, wires the countdown and calls
 * LoadData. LoadData either seeds rounds 1 to 3 ending at the next draw or adds one round per draw
 * passed since the saved one, then publishes the next draw time in NowGameTimeNote. A one-second
 * timer counts down to that time and calls LoadData again at zero, so rounds keep growing while
 * the game runs. Query methods read rounds by index or game ID, and reward codes and randomly made
 * user details are created on first request and saved at once.
 */
using System;
using System.Collections.Generic;
using BayatGames.SaveGamePro;
using Tool;
using UIFrame.ZeroLottery;
using UniRx;
using UnityEngine;

/// <summary>
/// 0元抽奖商品管理
/// </summary>

public class CommodityMgr
{
    /// <summary>
    /// SaveGame key for MData; SaveData always writes it together with the DayData key below.
    /// </summary>
    static string Localkey = "GAME_CommodityMgr_Localkey";
    static string dayLocalKey = "GAME_COMMODITYMGR_DAYLOCALKEY";
    /// <summary>
    /// Loaded and possibly reset in LoadData, which the constructor runs, so it is set once the
    /// singleton exists.
    /// </summary>
    public DayData mDayData;
    /// <summary>
    /// Saved state: mDic maps round index to its entries, mDic_rewardCode maps game ID to reward
    /// code, and mDic_Code_UserInfo holds user details keyed by game ID and, once a code exists,
    /// also by that code.
    /// </summary>
    public class MData
    {
        /// <summary>
        /// Keys run from 1 up to mMaxIndx with no gaps, since LoadData only seeds 1 to 3 and
        /// afterwards adds mMaxIndx + 1 each step.
        /// </summary>
        public Dictionary<int, List<CommodityAttribute>> mDic; //自动生成的

        //为商品生成奖励码列表
        public Dictionary<string, string> mDic_rewardCode;

        //奖励码对应的用户信息
        public Dictionary<string, CommodityUserData> mDic_Code_UserInfo;
    }

    /// <summary>
    /// LoadData replaces this with a fresh instance, putting CommodityLotteryValue back to 0, once
    /// the calendar date moves past lastEnterTime.
    /// </summary>
    public class DayData
    {
        public DateTime lastEnterTime;

        public int CommodityLotteryValue;
    }
    private static CommodityMgr mInstace;

    /// <summary>
    /// Carries the game ID of the entry that UpdateData last added a code to.
    /// </summary>
    public ReactiveProperty<string> UpdateGameID = new ReactiveProperty<string>();

    /// <summary>
    /// Its subscriber in AutoListen resets the countdown whenever the value changes.
    /// </summary>
    public ReactiveProperty<DateTime> NowGameTimeNote = new ReactiveProperty<DateTime>(); //更新当期抽奖时间

    /// <summary>
    /// Countdown text, rewritten every second by the timer in AutoListen.
    /// </summary>
    public ReactiveProperty<string> CountTimeInfo = new ReactiveProperty<string>();

    public static CommodityMgr Instance
    {
        get
        {
            // Built on first access; the constructor loads the saved rounds and starts the
            // one-second countdown, so that first access does all of this work.
            if (mInstace == null)
                mInstace = new CommodityMgr();
            return mInstace;
        }
    }

    /// <summary>
    /// Largest round key in mDic, set by LoadData; the latest round is mMaxIndx and history is read
    /// downward from it.
    /// </summary>
    public int mMaxIndx { get; private set; }

    private MData mdata;

    public CommodityMgr()
    {
        // Must run first, because LoadData inside AutoListen builds rounds from
        // ZeroConfigInfo.GetAllInfo.
        ZeroConfigInfo.Init();
        AutoListen();
    }

    /// <summary>
    /// Unity runs this at startup; each later clock value calls Init again, which only logs, but
    /// the first valid value is what makes Instance build the manager.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void AutoRun()
    {
        Tool.Utils.Time.GameClock2.GameClock.ServerDateTime.Subscribe(value =>
        {
            // Skips clock values dated before 2000, such as an unset DateTime, so the manager is
            // not built before a real server time exists.
            if (value.Year < 2000) return;
            Instance.Init();
        });
    }
    /// <summary>
    ///     启动模块
    /// </summary>
    public void Init()
    {
        Debug.Log("0元抽奖模块启动...");
    }
    private void AutoListen()
    {
        // Shared by both closures: the NowGameTimeNote subscriber sets it and the timer counts it
        // down.
        int mAllSeconds = 0;
        // Subscribed before LoadData runs, so the draw time LoadData publishes sets the countdown;
        // the year guard skips the default DateTime the property sends on subscribe.
        NowGameTimeNote.Subscribe(value =>
        {
            if (value.Year < 2000) return;
            Debug.Log("开奖时间段:" + value);
            // Whole seconds until the draw, e.g. a 12:00 draw seen at 11:58:30 gives 90.
            mAllSeconds = (int)(value - Tool.Utils.Time.GameClock2.GameClock.NowTime).TotalSeconds;
        });

        // The server clock value at construction picks the rounds to seed or add.
        LoadData(Tool.Utils.Time.GameClock2.GameClock.ServerDateTime.Value);
        //倒计时
        Observable.Interval(TimeSpan.FromSeconds(1f))
            .Subscribe(_ =>
            {
                // Stops below zero. At zero, LoadData from the draw time adds the next round and
                // the new draw time restarts the count (the clock may still read a moment before it).
                if (mAllSeconds < 0) return;
                // Decremented before display, so a start of 90 first shows 89 seconds.
                mAllSeconds--;
                CountTimeInfo.Value = TimeExtension.Second_Trasnfrom_HMS(mAllSeconds);
                if (mAllSeconds == 0)
                {
                    //重新生成抽奖
                    LoadData(NowGameTimeNote.Value);
                }
            });

    }
    /// <summary>
    /// 获取最新一期全部数据
    /// </summary>
    /// <returns></returns>
    public List<CommodityAttribute> GetMaxIndexAllData()
    {
        Debug.Log("mMaxIndx:"+mMaxIndx);
        return GetDataOnIndex(mMaxIndx);
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an index not in mDic; callers rely on
    /// rounds 1 to mMaxIndx existing.
    /// </summary>
    public List<CommodityAttribute> GetDataOnIndex(int index)
    {
        return mdata.mDic[index];
    }
    /// <summary>
    /// 获取历史3期数据
    /// </summary>
    /// <returns></returns>
    public List<CommodityAttribute> GetHistory3Data()
    {
        // Latest round's entries come first, then the two rounds before it, newest first, e.g.
        // with mMaxIndx 5 the order is round 5, 4, 3; the older two also get reward codes through
        // GetHistoryLog.
        List<CommodityAttribute> mListAttribute = new List<CommodityAttribute>();
        int lastIndex = mMaxIndx;
        for (int i = 0; i < mdata.mDic[lastIndex].Count; i++)
        {
            mListAttribute.Add(mdata.mDic[lastIndex][i]);
        }
        var mHistory = GetHistoryLog(2);
        foreach (var item in mHistory)
        {
            mListAttribute.Add(item);
        }
        return mListAttribute;
    }
    /// <summary>
    /// 插入值到Log 
    /// </summary>
    /// <param name="gameid"></param>
    /// <param name="code"></param>
    public void UpdateData(string gameid, string code)
    {
        // Searches every round and stops at the first entry with the game ID; an unknown ID
        // changes and saves nothing.
        foreach (var item in mdata.mDic)
        {
            var datamodels = item.Value;
            foreach (var itemLog in datamodels)
            {
                if (itemLog.GameID== gameid)
                {
                    itemLog.mCodeList.Add(code);//更新日志信息

                    //通知刷新界面
                    UpdateGameID.Value = "";
                    // The blank value set just before makes this a change even when the same ID
                    // was set last time, so subscribers are told again.
                    UpdateGameID.Value = itemLog.GameID;
                    SaveData();
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 根据gameid获取信息
    /// </summary>
    /// <param name="gameID"></param>
    /// <returns></returns>
    public CommodityAttribute GetData(string gameID)
    {
        // Returns the stored entry itself, so edits by the caller reach disk on the next SaveData;
        // when no round has the ID, a blank CommodityAttribute with null strings and list comes
        // back instead of null.
        CommodityAttribute mAttribute = new CommodityAttribute();
        foreach (var item in mdata.mDic)
        {
            var datamodels = item.Value;
            foreach (var itemLog in datamodels)
            {
                if (itemLog.GameID == gameID)
                {
                    mAttribute = itemLog;
                    return mAttribute;
                }
            }
        }
        return mAttribute;
    }
    /// <summary>
    /// 获取奖励码
    /// </summary>
    /// <param name="gameid"></param>
    /// <returns></returns>
    public string GetRewardCode(string gameid)
    {
        // A null result is taken to mean no code has been made for this game ID yet.
        string mCode = mdata.mDic_rewardCode.TryGet(gameid);
        if (mCode == null)
        {
            //没有生成过，重新生成
             mCode = ZeroLotteryData.Instance.GetNewCode(8);

            mdata.mDic_rewardCode.Add(gameid, mCode);
            var mUserInfo = GetCodeUserInfo(gameid);
            // The same user details object is now also keyed by the code, so a lookup by game ID
            // or by code gives one user.
            mdata.mDic_Code_UserInfo.Add(mCode, mUserInfo);
            // Saved here even though GetCodeUserInfo may already have saved once when it made new
            // details.
            SaveData();
        }

        return mCode;
    }

    /// <summary>
    /// 获取用户信息
    /// </summary>
    /// <param name="gameid"></param>
    /// <returns></returns>
    public CommodityUserData GetCodeUserInfo(string gameid)
    {
        // Looked up by game ID; GetRewardCode later adds the same object under the code as well.
        CommodityUserData mData = mdata.mDic_Code_UserInfo.TryGet(gameid);
        if (mData == null)
        {
            mData = new CommodityUserData()
            {
                Name = RandomName.GetName_3(),
                AvatarID = RandomAvatar.GetAvatarID().ToString(),
                ID = Random_ID.GetRandomID(7)
            };
            // Keeps only the first two characters with a star between them, e.g. a name "ABC"
            // becomes "A*B"; the name needs at least two characters.
            mData.Name = string.Format("{0}*{1}", mData.Name[0], mData.Name[1]);
            mdata.mDic_Code_UserInfo.Add(gameid, mData);
            SaveData();
        }

        return mData;
    }

    /// <summary>
    /// 获取历史log
    /// </summary>
    /// <param name="muchIndex"></param>
    public List<CommodityAttribute> GetHistoryLog(int muchIndex)
    {
        List<CommodityAttribute> mList_Attribute = new List<CommodityAttribute>();
        
        // Reads rounds mMaxIndx - 1 down to mMaxIndx - muchIndex, e.g. muchIndex 2 with mMaxIndx 5
        // reads rounds 4 then 3; muchIndex must stay below mMaxIndx, since key 0 never exists.
        for (int i = 0; i < muchIndex; i++)
        {
            int indx = mMaxIndx - (i + 1);
                        
            foreach (var item in mdata.mDic[indx])
            {
                mList_Attribute.Add(item);
            }
        }

        // Afterwards every returned entry has a reward code and user details, created and saved
        // here where absent.
        foreach (var item in mList_Attribute)
        {
            if (mdata.mDic_rewardCode.ContainsKey(item.GameID) == false)
            {
                GetRewardCode(item.GameID);
            }
        }
        return mList_Attribute;     
    }
    /// <summary>
    /// 根据gameid查询是否历史纪录
    /// </summary>
    /// <param name="gameid"></param>
    /// <returns></returns>
    public bool IsHistoryGameID(string gameid)
    {
        foreach (var item in mdata.mDic)
        {
            var datamodels = item.Value;
            foreach (var itemLog in datamodels)
            {
                // True for the first entry with this game ID whose Time string differs from
                // NowGameTimeNote.ToString(); false when no entry qualifies.
                if (itemLog.Time != NowGameTimeNote.ToString() && itemLog.GameID == gameid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    ///     加载数据
    /// </summary>
    public void LoadData(DateTime nowTime)
    {
        // Reads the saved copy on every call, so any unsaved change to mdata is replaced.
        mdata = SaveGame.Load<MData>(Localkey);
        if (mdata == null)
        {
            mdata = new MData();
            mdata.mDic_rewardCode = new Dictionary<string, string>();
            mdata.mDic_Code_UserInfo = new Dictionary<string, CommodityUserData>();
            mdata.mDic = new Dictionary<int, List<CommodityAttribute>>();
            // Publishing this time also starts the countdown through the subscriber set in
            // AutoListen.
            NowGameTimeNote.Value = NowTimeToGameTimeNote(nowTime);
            int query_IndexNum = 3;//查询生成的数量，相对于每月21号开始生成的
            
            Debug.Log(NowGameTimeNote.Value);
            {
                // Round 1 is two draws before the next draw and round 2 one draw before; e.g. at
                // 10:00 the next draw is 12:00 today, giving rounds at 12:00 yesterday, 20:00
                // yesterday and 12:00 today.
                mdata.mDic.Add(1, GetNewList(NowGameTimeNote.Value, 3,1));
            }
            {
                mdata.mDic.Add(2, GetNewList(NowGameTimeNote.Value, 3,2));
            }
            {
                // The two-argument GetNewList uses the time unchanged, so round 3 is the upcoming
                // draw.
                mdata.mDic.Add(3, GetNewList(NowGameTimeNote.Value, 3));
            }
            mMaxIndx = query_IndexNum;
        }
        else
        {
            //加载缓存的数据
            int maxindex = 0;
            // Saved keys have no gaps from 1, so the largest key is the latest round.
            foreach (var item in mdata.mDic)
            {
                if (item.Key > maxindex) maxindex = item.Key;
            }

            mMaxIndx = maxindex;
            DateTime nowGameTimenote = NowTimeToGameTimeNote(nowTime); //当前本地开奖的时间
            // Every entry in a round shares one draw time, so the first entry's Time string gives
            // it; the latest round must not be empty.
            DateTime lastGameTimeNote = mdata.mDic[maxindex][0].Time.StringToDateTime(); //缓存数据开奖的时间

            // Same draw: no round to add; the subscriber fires only if this differs from the value
            // already held.
            if (nowGameTimenote == lastGameTimeNote)
                NowGameTimeNote.Value = nowGameTimenote; //更新时间段
            else
            {
                DateTime overTime = lastGameTimeNote; //循环中判断的时间
                // Steps forward one draw at a time from the saved draw, adding a round per step,
                // e.g. saved 12:00 Monday and now 15:00 Tuesday add rounds for 20:00 Monday, 12:00
                // Tuesday and 20:00 Tuesday.
                while (nowGameTimenote != overTime)
                {
                    //对比时间
                    switch (overTime.Hour)
                    {
                        case 12:
                            // 12:00 moves to 20:00 on the same day.
                            DateTime dt = new DateTime(overTime.Year, overTime.Month, overTime.Day).AddHours(20);
                            overTime = dt;
                            
                            mMaxIndx += 1;
                            mdata.mDic.Add(mMaxIndx, GetNewList(overTime, mMaxIndx));
                            break;
                        case 20:
                            // 20:00 moves to 12:00 the next day: midnight plus 36 hours.
                            DateTime dt1 = new DateTime(overTime.Year, overTime.Month, overTime.Day).AddHours(36);
                            overTime = dt1;
                            mMaxIndx += 1;
                            mdata.mDic.Add(mMaxIndx, GetNewList(overTime,mMaxIndx));
                            break;
                    }

                }
                // Publishing the new draw time restarts the countdown.
                NowGameTimeNote.Value = overTime;
            }
        }
        mDayData = SaveGame.Load<DayData>(dayLocalKey);
        if (mDayData == null)
        {
            mDayData = new DayData();
            // A first run stamps the game clock's time rather than nowTime.
            mDayData.lastEnterTime = GameClock.GetGameTime;
        }
        else
        {
            var lastDayTime = mDayData.lastEnterTime;
            // Either condition starts a fresh DayData; e.g. entering at 23:00 and again at 01:00
            // the next day resets on the date check although only two hours passed.
            if ((nowTime - lastDayTime).TotalDays > 1f||nowTime.Date>lastDayTime.Date)
            {
                mDayData = new DayData();
                mDayData.lastEnterTime = nowTime;
            }

        }
        // Saves both records, including any rounds just added.
        SaveData();
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveData()
    {
        // Both records are written on every call, so a change to either saves the other too.
        SaveGame.Save(Localkey, mdata);
        SaveGame.Save(dayLocalKey, mDayData);
    }

    #region 时间相关

    /// <summary>
    /// Shifts gameTimeNotes by targetIndex - index draws and builds the round labeled targetIndex;
    /// a positive gap moves forward, zero or negative moves back.
    /// </summary>
    private List<CommodityAttribute> GetNewList(DateTime gameTimeNotes,int index,int targetIndex)
    {
        int value = targetIndex - index;//计算相差多少天，生成计算时间
        DateTime startTime = gameTimeNotes;
        // Forward: 12:00 goes to 20:00 the same day and 20:00 to 12:00 the next day; a time at any
        // other hour stays where it is.
        if (value > 0)
        {
            for (int i = 0; i < value; i++)
            {
                switch (startTime.Hour)
                {
                    case 12:
                        DateTime dt = new DateTime(startTime.Year, startTime.Month, startTime.Day,0,0,0);
                        startTime = dt.AddHours(20);
                        break;
                    case 20:
                        DateTime dt1 = new DateTime(startTime.Year, startTime.Month, startTime.Day,0,0,0);
                        startTime = dt1.AddHours(36);
                        break;
                }
            }
        }
        else
        {
            // Backward: 12:00 goes to 20:00 the day before and 20:00 to 12:00 the same day; a gap
            // of 0 leaves the time unchanged.
            int value1 = -value;
            for (int i = 0; i < value1; i++)
            {
                switch (startTime.Hour)
                {
                    case 12:
                        startTime = startTime.Date.AddDays(-1).AddHours(20);
                        break;
                    case 20:
                        startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day,12,0,0);
                        break;
                }
            }
        }
        

        return GetNewList(startTime,targetIndex);
    }


    /// <summary>
    /// Builds one entry per config row in config order, all sharing the draw time string and round
    /// index, each with an empty code list.
    /// </summary>
    private List<CommodityAttribute> GetNewList(DateTime timenote,int howmuchIndex)
    {
        Debug.Log("生成列表:" + timenote + "/" + howmuchIndex);
        List<ZeroConfigAttribute> configList = ZeroConfigInfo.GetAllInfo();
        List<CommodityAttribute> mData_List = new List<CommodityAttribute>();
        for (int i = 0; i < configList.Count; i++)
        {
            var configData = configList[i];
            var data = new CommodityAttribute();
            data.ID = configData.id;
            // The draw's date-hour string plus the config id, so a given row in a given draw
            // always gets the same game ID.
            data.GameID = GetGameID(timenote, configData.id);
            data.Index = howmuchIndex;
            data.Name = configData.name;
            // Stored with DateTime.ToString; LoadData reads it back through StringToDateTime to
            // find the latest draw.
            data.Time = timenote.ToString();
            data.MaxCode = configData.maxGet;
            data.mCodeList = new List<string>();
            mData_List.Add(data);
        }

        return mData_List;
    }


    /// <summary>
    /// Maps a time to the next draw: before 12:00 gives 12:00 today, before 20:00 gives 20:00
    /// today, and anything else gives 12:00 tomorrow. A draw time itself gives the draw after it.
    /// </summary>
    private static DateTime NowTimeToGameTimeNote(DateTime time)
    {
        DateTime s1 = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);

        DateTime s1_1 = s1.AddHours(12);
        DateTime s1_2 = s1.AddHours(20);
         s1.AddDays(1);

        // Midnight today plus 36 hours, which is 12:00 tomorrow.
        DateTime s2_2 = s1.AddHours(36);

        if (time >= s1 && time < s1_1) return s1_1;
        if (time >= s1_1 && time < s1_2) return s1_2;
        return s2_2;
    }

    private static string GetDateTimeStr(DateTime time)
    {
        DateTime t = time;
        // Two digits each for month, day and hour, so month 3, day 5 at 20:00 gives the year
        // followed by "030520", and no two draws share the string.
        return $"{t.Year}{t.Month:00}{t.Day:00}{t.Hour:00}";
    }

    private static string GetGameID(DateTime time, int id)
    {
        // The config id is appended, so id 7 in that draw gives the year followed by "0305207".
        return GetDateTimeStr(time) + id;
    }

    #endregion
}
