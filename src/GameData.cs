/*
 * Holds the player's save record and most rules that change it: daily resets, red-packet progress
 * stages read from the EasyExcel table, turntable refills, sign-in counters, pets, yasui fills and
 * analytics markers. The record is loaded lazily by the PlayerInfo getter, and most mutators end
 * with Save, which passes persistence to StaticData.SavePlayerInfo. InitEaeyExcel must create the
 * table manager before any stage lookup. Red-packet progress goes from AddPro into JudgeNowHBPro,
 * which moves the hbIDIndex and proIndex cursors forward.
 */
using EasyExcelGenerated;
using System;
using System.Collections.Generic;
using UnityEngine;

//红包数据
public class HBData
{
    /// <summary>
    /// Percentage filled for one progress slot. AddPro carries the part above 100 into the next
    /// slot, and JudgeNowHBPro caps the value at 100.
    /// </summary>
    public float curPro;
    public bool isGet;
    public bool isGetHBCoin;

}


//读取数据 序列化 反序列化  存储数据
public class GameData : Singleton2<GameData>
{

    private PlayerInfo playerInfo;
    /// <summary>
    /// The record is fetched from StaticData on first read and cached. Methods that use the
    /// playerInfo field directly need this getter to have run first, which InitValues does.
    /// </summary>
    public PlayerInfo PlayerInfo
    {
        get {
            if (playerInfo==null)
            {
                playerInfo = StaticData.Instance.GetPlayerInfo();
            }
            return playerInfo; 
        }
    }

    EasyExcel.EEDataManager eEDataManager;

    /// <summary>
    /// GetHBList, GetHBPro, GetHBID and GetHBLines all use eEDataManager, so this must run before
    /// any of them.
    /// </summary>
    public void InitEaeyExcel()
    {
        eEDataManager=new EasyExcel.EEDataManager();
        eEDataManager.Load();
    }

    public void InitValues()
    {
        DateTime curTime = GameClock.GetGameTime;
        // The day key is year_month_day with no zero padding. A mismatch means a new game day, so
        // the time-bag count, the video count and the haveGot flags are reset once.
        if (PlayerInfo.ResurgenceTime != (curTime.Year + "_" + curTime.Month + "_" + curTime.Day))
        {
            PlayerInfo.ResurgenceTime = curTime.Year + "_" + curTime.Month + "_" + curTime.Day;

        
            PlayerInfo.timeBagNum = 0;
   
            PlayerInfo.vedioNum = 10;
            InitAward();
        }
        // Save runs on every call, even when nothing was reset.
        Save();
    }

    //红包需求数据
    //============start==========
    /// <summary>
    /// 获取红包阶段个数
    /// </summary>
    /// <returns></returns>
    public int GetHBList()
    {
        // Integer division by five, so 20 rows give 4 stages and 22 rows also give 4.
        return eEDataManager.GetList<HBProgress>().Count/5;
    }

    /// <summary>
    /// 获取阶段数据
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public HBProgress GetHBPro(int i)
    {
        return eEDataManager.Get<HBProgress>(i);
    }

    public int GetHBID(int index)
    {
        // Returns index+1 when some row has that linesId, otherwise 0. For example, index 2 yields
        // 3 if a row with linesId 3 exists.
        foreach (var item in eEDataManager.GetList<HBProgress>())
        {
            if ((index+1) == item.linesId)
            {
                return item.linesId;
            }
        }
        return 0;
    }
    public float GetHBLines(int index)
    {
        foreach (var item in eEDataManager.GetList<HBProgress>())
        {
            if ((index+1) == item.linesId)
            {
                return item.lines;
            }
        }
        return 0;
    }

    public float RandomVDHB()
    {
        Debug.Log("]]]]"+ playerInfo.hbIDIndex);
        // The float overload of Random.Range includes both ends, and the result is rounded to two
        // decimals, so bounds of 1 and 3 can give 2.47.
        return (float)System.Math.Round(UnityEngine.Random.Range(GetHBPro(playerInfo.hbIDIndex).vdMinPro, GetHBPro(playerInfo.hbIDIndex).vdMaxPro),2);
    }
    public float RandomPassHB()
    {
        return (float)System.Math.Round(UnityEngine.Random.Range(GetHBPro(playerInfo.hbIDIndex).passMinPro, GetHBPro(playerInfo.hbIDIndex).passMaxPro),2);
    }
    public int RandomCoin()
    {
        // The integer overload excludes the upper bound, so the coin is between passMinCoin and
        // passMaxCoin minus one.
        return UnityEngine.Random.Range(GetHBPro(playerInfo.hbIDIndex).passMinCoin, GetHBPro(playerInfo.hbIDIndex).passMaxCoin);
    }
    public int MaxRandomCoin()
    {
        // Both bounds are passMaxCoin, and Unity returns the lower bound when they are equal, so
        // this yields passMaxCoin.
        return UnityEngine.Random.Range(GetHBPro(playerInfo.hbIDIndex).passMaxCoin, GetHBPro(playerInfo.hbIDIndex).passMaxCoin);
    }


    /// <summary>
    /// 增加红包进度
    /// </summary>
    /// <param name="r"></param>
    public void AddPro(float r)
    {
        playerInfo.hBDatas[playerInfo.proIndex].curPro += r;

        // Overflow carries forward. A slot at 95 given 10 reaches 105, and the next slot gains 5
        // if one exists. The last slot has nothing to carry into.
        if (playerInfo.hBDatas[playerInfo.proIndex].curPro >= 100 && (playerInfo.proIndex + 1) < playerInfo.hBDatas.Length)
        {
            playerInfo.hBDatas[playerInfo.proIndex + 1].curPro += (playerInfo.hBDatas[playerInfo.proIndex].curPro - 100);
        }
        // This push reports the uncapped value, for example 105. JudgeNowHBPro then caps the slot
        // and pushes again.
        WeChatContral.Instance.PushCoins(PlayerInfo.hbCoin, "HB" + GetHBID(PlayerInfo.proIndex), playerInfo.hBDatas[playerInfo.proIndex].curPro);
        JudgeNowHBPro();
    }
    /// <summary>
    /// 判断当前档位数据
    /// </summary>
    public void JudgeNowHBPro()
    {
        // The comparison uses the next stage's targetProgress, and hbIDIndex moves at most one
        // stage per call even when several thresholds are passed.
        if (playerInfo.hBDatas[playerInfo.proIndex].curPro >= (GetHBPro(playerInfo.hbIDIndex + 1).targetProgress))
        {
            playerInfo.hbIDIndex++;
        }

        // A full slot is capped at 100 and reported, and proIndex then moves on. Later AddPro
        // calls fill the next slot.
        if (playerInfo.hBDatas[playerInfo.proIndex].curPro >= 100)
        {
            playerInfo.hBDatas[playerInfo.proIndex].curPro = 100;
            WeChatContral.Instance.PushCoins(PlayerInfo.hbCoin, "HB" + GetHBID(PlayerInfo.proIndex), playerInfo.hBDatas[playerInfo.proIndex].curPro);
            playerInfo.proIndex++;
        }
        Save();
    }

    //==========END============






    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        StaticData.Instance.SavePlayerInfo();
    }

    /// <summary>
    /// 增加关卡
    /// </summary>
    public void AddLevel()
    {
        // Level selects the next question, while overLevel keeps counting passed levels even after
        // RandomLevel rewinds Level.
        playerInfo.Level++;
        playerInfo.overLevel++;
        Save();
    }
    /// <summary>
    /// 随机关卡
    /// </summary>
    public void RandomLevel()
    {
        // Once Level reaches the question count, it is replaced by a random value from 1 to count
        // minus one, because the integer Range excludes the upper bound.
        if (playerInfo.Level >= Singleton2<StaticData>.Instance.questionDic.Count)
        {
            playerInfo.Level = UnityEngine.Random.Range(1, Singleton2<StaticData>.Instance.questionDic.Count);
            Save();
        }
    }
    /// <summary>
    /// 初始压岁钱数据
    /// </summary>
    /// <param name="num"></param>
    public void InitYaSuiValus(int num)
    {
        // Replaces the whole list with num fresh entries. Each entry takes its multipleTimes from
        // the matching YS config index, and nothing is saved here.
        playerInfo.yasuiDates = new List<YasuiDate>();
        for (int i = 0; i < num; i++)
        {
            YasuiDate yasui = new YasuiDate();
            yasui.fill = 0;
            yasui.isGetAward = false;
            yasui.multipleTimes = StaticData.Instance.GetYSConfig(i).ManyFillTimes;
            playerInfo.yasuiDates.Add(yasui);
        }
    }
    #region 逻辑
    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="num"></param>
    public void AddHbCoin(int num)
    {
        playerInfo.hbCoin += num;
        Save();
    }
    /// <summary>
    /// 增加答题数
    /// </summary>
    /// <param name="num"></param>
    public void AddAnswerNum(int num)
    {
        playerInfo.answerNum += num;
        Save();
    }
    /// <summary>
    /// 初始化答题数有关值
    /// </summary>
    public void InitAnswerNum()
    {
        playerInfo.answerNum = 0;
        Save();
    }
    #endregion

    #region 定时红包
    /// <summary>
    /// 增加定时红包个数
    /// </summary>
    /// <param name="num"></param>
    public void AddTimeBagNum(int num)
    {
        playerInfo.timeBagNum += num;
        Save();
    }
    /// <summary>
    /// 保存时间签到
    /// </summary>
    /// <param name="t1"></param>
    public void SaveTimeLastSign(DateTime t1)
    {
        playerInfo.timeLastSign = t1;
        Save();
    }
    /// <summary>
    /// 保存定时包时间
    /// </summary>
    /// <param name="num"></param>
    public void SetExitTime(int num)
    {
        playerInfo.timeNum = num;
        Save();
    }
    #endregion

    #region 回忆
    /// <summary>
    /// 回忆题目是否答对
    /// </summary>
    /// <param name="num"></param>
    public void QuesTionIsOK(int num)
    {
        // num is one-based, so question 1 sets answerIsOK[0]. The same convention holds for
        // UnlockPets, HaveGotAward, SetGetHBFill and the yasui methods.
        playerInfo.answerIsOK[num - 1] = true;
        Save();
    }
    #endregion

    /// <summary>
    /// 增加金币转换下标
    /// </summary>
    /// <param name="init"></param>
    /// <param name="num"></param>
    public void AddDoubleIndex(bool init, int num)
    {
        // Passing true resets the index to zero and ignores num. Passing false adds num.
        if (init)
        {
            playerInfo.doubleIndex = 0;
        }
        else
        {
            playerInfo.doubleIndex += num;
        }
        Save();
    }

    #region 积分墙
    /// <summary>
    /// 增加积分墙次数
    /// </summary>
    /// <param name="num"></param>
    public void AddPaperNum(int num)
    {
        playerInfo.awardPaper += num;
        Save();
    }
    /// <summary>
    /// 领取积分墙数量
    /// </summary>
    /// <param name="phoneType"></param>
    /// <param name="labelType"></param>
    /// <param name="num"></param>
    public void SaveAwadPaper(string phoneType, string labelType, string num)
    {
        // Only the two listed phone-type strings and the two label strings are recorded. Any other
        // combination still saves without changing anything.
        if (phoneType == "huaWei")
        {
            if (labelType == "转盘")
            {
                playerInfo.huaWeiTurn.Add(num);
            }
            else if (labelType == "签到")
            {
                playerInfo.huaWeiSign.Add(num);
            }
        }
        else if (phoneType == "iphone")
        {
            if (labelType == "转盘")
            {
                playerInfo.iphoneTurn.Add(num);
            }
            else if (labelType == "签到")
            {
                playerInfo.iphoneSign.Add(num);
            }
        }
        Save();
    }
    #endregion

    #region 转盘
    /// <summary>
    /// 使用转盘次数
    /// </summary>
    /// <param name="num"></param>
    public void UseTurntableNum(int num)
    {
        // Subtracts only while the count is above zero. At zero the call just saves.
        if (playerInfo.TurntableNum > 0)
        {
            playerInfo.TurntableNum = playerInfo.TurntableNum - num;
        }
        Save();
    }
    /// <summary>
    /// 增加转盘次数
    /// </summary>
    /// <param name="num"></param>
    public void AddTurnNum(int num)
    {
        // The count is overwritten with num, not added to.
        playerInfo.TurntableNum = num;
        Save();
    }
    /// <summary>
    /// 设置布尔值
    /// </summary>
    /// <param name="num"></param>
    /// <param name="boo"></param>
    public void SetBool(int num, bool boo)
    {
        // Only 1, 2 and 3 are mapped. Any other number changes nothing and skips Save.
        switch (num)
        {
            case 1:
                playerInfo.isZeroRest = boo;
                Save();
                break;
            case 2:
                playerInfo.isTwelveRest = boo;
                Save();
                break;
            case 3:
                playerInfo.isEighteenRest = boo;
                Save();
                break;
        }
    }
    public void CheckData()
    {
        DateTime curTime = GameClock.GetGameTime;
        // Refills happen only after InitValues has stamped today's key. Within the day there are
        // three windows, hours 0–12, 12–18 and 18–24. Entering a window whose flag is clear sets
        // the turntable count to 10, sets that flag and clears the next window's flag, so each
        // window refills once per cycle. For example, at 13:00 with isTwelveRest false, the count
        // becomes 10, isTwelveRest turns true and isEighteenRest turns false.
        if (playerInfo.ResurgenceTime == (curTime.Year + "_" + curTime.Month + "_" + curTime.Day))
        {
            if (curTime.Hour >=0&&curTime.Hour<12)
            {
                if (!(PlayerInfo.isZeroRest))
                {
                    AddTurnNum(10);
                    SetBool(1, true);
                    SetBool(2, false);
                    Debug.Log("大于0点刷新");
                }
            }
            else if (curTime.Hour >= 12 && curTime.Hour < 18)
            {
                if (!(PlayerInfo.isTwelveRest))
                {
                    AddTurnNum(10);
                    SetBool(2, true);
                    SetBool(3, false);
                    Debug.Log("大于12点刷新");
                }
            }
            else if (curTime.Hour >= 18 && curTime.Hour < 24)
            {
                if (!(PlayerInfo.isEighteenRest))
                {
                    AddTurnNum(10);
                    SetBool(3, true);
                    SetBool(1, false);
                    Debug.Log("大于18点刷新");
                }
            }
        }
    }

    /// <summary>
    /// 增加转盘下标
    /// </summary>
    /// <param name="num"></param>
    public void AddTurnTableIndex(int num)
    {
        // Adds num to the turntable index and saves.
        playerInfo.TurntableIndex += num;
        Save();
    }

    #endregion

    #region 现金签到
    /// <summary>
    /// 增加现金打卡次数
    /// </summary>
    /// <param name="num"></param>
    public void AddSignNum(int num)
    {
        // Only 100, 300 and 500 have counters. Other values change nothing but still save.
        switch (num)
        {
            case 100:
                playerInfo.signNum100++;
                break;
            case 300:
                playerInfo.signNum300++;
                break;
            case 500:
                playerInfo.signNum500++;
                break;
        }
        Save();
    }
    /// <summary>
    /// 初始化现金打卡次数
    /// </summary>
    /// <param name="num"></param>
    public void InitCashSignNum(int num)
    {
        // Resets only the counter for 100, 300 or 500. Other values just save.
        switch (num)
        {
            case 100:
                playerInfo.signNum100 = 0;
                break;
            case 300:
                playerInfo.signNum300 = 0;
                break;
            case 500:
                playerInfo.signNum500 = 0;
                break;

        }
        Save();
    }
    /// <summary>
    /// 保存打卡时间
    /// </summary>
    /// <param name="t1"></param>
    public void SaveCashSign(DateTime t1)
    {
        playerInfo.cashtimeLastSign = t1;
        Save();
    }
    #endregion

    #region 解锁现金红包
    /// <summary>
    /// 解锁现金红包
    /// </summary>
    /// <param name="num"></param>
    public void UnlockCashAward(int num)
    {
        // Only 100, 300 and 500 unlock anything. Other values just save.
        switch (num)
        {
            case 100:
                playerInfo.isUnlock100 = true;
                break;
            case 300:
                playerInfo.isUnlock300 = true;
                break;
            case 500:
                playerInfo.isUnlock500 = true;
                break;
        }
        Save();
    }
    #endregion

    #region 格子宝箱
    /// <summary>
    /// 增加格子数
    /// </summary>
    public void AddGeZiFill()
    {
        playerInfo.geZi++;
        Save();
    }
    /// <summary>
    /// 增加格子宝箱数值
    /// </summary>
    /// <param name="num"></param>
    public void AddGeZiNum(float num)
    {
        playerInfo.cashGeziFill += num;
        Save();
    }
    /// <summary>
    /// 宝箱领取判断
    /// </summary>
    public void InitGeziNum()
    {
        playerInfo.cashGeziFill = 0;
        Save();
    }
    #endregion

    #region 宠物
    /// <summary>
    /// 解锁宠物
    /// </summary>
    /// <param name="num"></param>
    public void UnlockPets(int num)
    {
        playerInfo.unlockPets[num - 1] = true;
        Save();
    }
    /// <summary>
    /// 是否领取红包
    /// </summary>
    /// <param name="num"></param>
    public void HaveGotAward(int num)
    {
        playerInfo.haveGot[num - 1] = true;
        Save();
    }
    /// <summary>
    /// 更新压岁钱信息
    /// </summary>
    public void InitAward()
    {
        // Clears every existing flag without changing the list length. No save happens here, so
        // InitValues saves afterwards.
        for (int i = 0; i < playerInfo.haveGot.Count; i++)
        {
            playerInfo.haveGot[i] = false;
        }
    }
    /// <summary>
    /// 增加红包个数
    /// </summary>
    /// <param name="num"></param>
    public void AddPetMoney(float num)
    {
        playerInfo.petMoney += num;
        Save();
    }

    #endregion

    #region 每日领取格子
    public void SetGetHBFill(int num)
    {
        playerInfo.IsGetHbfill[num-1] = true;
        Save();
    }

    public void  InitGetHBFillDic()
    {
        // Appends 30 false flags instead of rebuilding the list, so a second call leaves 60
        // entries.
        for (int i = 0; i < 30; i++)
        {
            playerInfo.IsGetHbfill.Add(false);
        }
        Save();
    }
    #endregion
    /// <summary>
    /// 道具减少
    /// </summary>
    public void ReduceItem()
    {
        playerInfo.itemNum--;
        Save();
    }
    /// <summary>
    /// 增加压岁钱进度
    /// </summary>
    /// <param name="num"></param>
    /// <param name="fill"></param>
    public void AddYaSuiFill(int num, float fill)
    {
        // The fill is capped at 100, so 90 plus 25 is stored as 100.
        playerInfo.yasuiDates[num - 1].fill += fill;
        if (playerInfo.yasuiDates[num - 1].fill >= 100)
        {
            playerInfo.yasuiDates[num - 1].fill = 100;
        }
        Save();
    }
    /// <summary>
    /// 是否领取压岁钱
    /// </summary>
    /// <param name="num"></param>
    public void IsGetYaSui(int num)
    {
        playerInfo.yasuiDates[num - 1].isGetAward = true;
        Save();
    }

    /// <summary>
    /// 埋点
    /// </summary>
    /// <param name="s"></param>
    public void SaveMai(string s,string par="")
    {
        // The dedupe key is s and par joined. For example, SaveMai("level_startp", "7") stores
        // "level_startp7", so that event is reported once and then skipped on later calls.
        if (!PlayerInfo.maiDian.Contains(s+par))
        {
            Debug.Log("s + par" + s + par);
            AdControl.Instance.UMStatistics(s,par);
            playerInfo.maiDian.Add(s + par);
            Save();
        }
    }

    public void EndNewPeopleGuide()
    {
        playerInfo.isEndNewPeopleGuide = true;
        Save();
    }
}
