/*
 * Holds the player's save record and the static configuration tables. PlayerInfo and YasuiDate are
 * plain classes that LitJson writes whole to persistentInfo.json under the persistent data path,
 * so their public fields define the save format. StaticData is a single instance created through
 * Singleton2; it loads EasyExcel tables into dictionaries keyed by id and reads or rebuilds the
 * save. InitInfo must run first: it loads the tables, then on first use loads or recreates the
 * save, fills the dictionaries and calls UmengUtill's ForChu.
 */
using System;
using System.Collections.Generic;
using EasyExcel;
using EasyExcelGenerated;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerInfo
{
    public int hbIDIndex;
    public int proIndex;
    public HBData[] hBDatas;
    public bool isLogin;
    public bool isYaSui;
    public int Level;
    public int overLevel;
    /// <summary>
    /// Compared with StaticData's FileVersion on load; a save whose value differs is discarded and
    /// rebuilt with defaults.
    /// </summary>
    public float FileVersion;
    public int hbCoin;
    public float hbFill;
    public int answerNum;
    public int timeBagNum;

    public string ResurgenceTime;
    /// <summary>
    /// New saves set this one day back, so the first sign-in check sees a different date.
    /// </summary>
    public DateTime timeLastSign;
    public int timeNum;
    public int initDownTime;
    public int indexSign;
    /// <summary>
    /// New saves allocate 2000 entries.
    /// </summary>
    public bool[] answerIsOK;
    public int doubleIndex;
    public int awardPaper;
    public List<string> huaWeiSign;
    public List<string> huaWeiTurn;
    public List<string> iphoneSign;
    public List<string> iphoneTurn; 
    public int TurntableNum;
    public int TurntableIndex;
    public bool isZeroRest;
    public bool isTwelveRest;
    public bool isEighteenRest;

    public int signNum100;
    public int signNum300;
    public int signNum500;
    /// <summary>
    /// Set one day back in new saves, so CashPanel.Sign treats the first tap as a new day.
    /// </summary>
    public DateTime cashtimeLastSign;
    public bool isUnlock100;
    public bool isUnlock300;
    public bool isUnlock500;
    private List<bool> isGetCoin;

    public int geZi;
    public float cashGeziFill;

    /// <summary>
    /// New saves start with four false entries.
    /// </summary>
    public List<bool> unlockPets;
    public List<bool> haveGot;
    public float petMoney;
    public List<bool> IsGetHbfill;

    public int itemNum;
    public int vedioNum;

    public List<bool> IsgetYaSui;

    /// <summary>
    /// Rebuilt by InitYaSuiValus with one entry per YaSuiConfig row.
    /// </summary>
    public List<YasuiDate> yasuiDates;

    public List<string> maiDian;

    public bool isFirstGame;
    public bool newPeopleLead;
    public bool isEndNewPeopleGuide;
    public bool isGetNewPeopleBag;
}


public class YasuiDate
{
    public bool isGetAward;
    public float fill;
    public int multipleTimes;
}





/// <summary>
/// Instance is built once per closed type T, by the static initializer, when Singleton2&lt;T&gt; is
/// first touched. The new() constraint requires T to have a public parameterless constructor, so
/// the protected one here does not stop other instances of T from being made.
/// </summary>
public abstract class Singleton2<T> where T : Singleton2<T>, new()
{ 
    protected Singleton2()
    {
    }

    public static readonly T Instance = new T();
}


public class StaticData : Singleton2<StaticData>
{
    /// <summary>
    /// Evaluated when the singleton instance is constructed.
    /// </summary>
    public readonly string ArchiveFilePath = Application.persistentDataPath + "/persistentInfo.json";
    private readonly string ConfigPath = "Config2/";

    private readonly float FileVersion = 1.4f;
    
    /// <summary>
    /// Loaded in InitInfo; every table lookup below depends on that load.
    /// </summary>
    private readonly EEDataManager _eeDataManager = new EEDataManager(null);

    public Dictionary<int ,LevelConfig> questionDic = new Dictionary<int, EasyExcelGenerated.LevelConfig>();
    public Dictionary<int, EasyExcelGenerated.CashGeziConfig> cashGeZiDic = new Dictionary<int, EasyExcelGenerated.CashGeziConfig>();
    public Dictionary<int, EasyExcelGenerated.PetConfig> petDic = new Dictionary<int, EasyExcelGenerated.PetConfig>();
    public Dictionary<int ,EasyExcelGenerated.GetFillConfig> getFillDic=new Dictionary<int, EasyExcelGenerated.GetFillConfig>();
    
    public Dictionary<int ,EasyExcelGenerated.YaSuiConfig> yaSuiDic=new Dictionary<int, YaSuiConfig>();

    public PlayerInfo playerInfo;

    /// <summary>
    /// Load runs on every call, but the rest runs only while playerInfo is null. An earlier
    /// GetPlayerInfo that found a save sets playerInfo, which makes this skip OnInitData and
    /// LoadInfo and leaves the dictionaries empty, so InitInfo must be the first to touch the save.
    /// </summary>
    public void InitInfo()
    {
        Singleton2<GameData>.Instance.InitEaeyExcel();
        _eeDataManager.Load();
        if (playerInfo != null)
            return;
        OnInitData();
        LoadInfo();
        Util.Singleton<UmengUtill>.Instance.ForChu();
    }

    /// <summary>
    /// Keeps a loaded save only when its FileVersion matches 1.4. A missing, empty or unreadable
    /// file, or a version mismatch, yields a fresh default record that is written back at once.
    /// </summary>
    public void OnInitData()
    {
        GetPlayerInfo();
        if (playerInfo != null)
        {
            if (playerInfo.FileVersion == FileVersion)
                return;
            Debug.Log("存档版本不一样，重新存档");
        }

        playerInfo = new PlayerInfo()
        {
            proIndex = 0,
            hbIDIndex = 0,
            isLogin = false,
            isYaSui = true,
            FileVersion = FileVersion,
            Level = 1,
            overLevel = 1,
            ResurgenceTime = "",
            hbCoin = 0,
            hbFill = 0,
            answerNum = 0,
            timeBagNum = 0,
            timeLastSign = DateTime.Now.AddDays(-1),
            timeNum = 0,
            initDownTime = 30,
            indexSign = 0,
            answerIsOK=new bool[2000],
            doubleIndex = 0,
            awardPaper = 0,
            huaWeiSign=new List<string>(),
            huaWeiTurn=new List<string>(),
            iphoneSign=new List<string>(),
            iphoneTurn=new List<string>(),
            TurntableNum = 10,
            isZeroRest = false,
            isEighteenRest = false,
            isTwelveRest = false,
            TurntableIndex = 0,
            
            cashtimeLastSign = DateTime.Now.AddDays(-1),
            isUnlock100 = false,
            isUnlock300 = false,
            isUnlock500 = false,
            signNum100 = 0,
            signNum300 = 0,
            signNum500 = 0,
            

            geZi = 1,
            cashGeziFill = 0,

            unlockPets = new List<bool>() { false, false, false, false },
            haveGot = new List<bool>() { false, false, false, false },
            petMoney = 0,
            IsGetHbfill = new List<bool>(),

            itemNum = 30,
            vedioNum = 10,

            yasuiDates = new List<YasuiDate>(),

            maiDian =new List<string>(),

            isFirstGame = false,
            newPeopleLead = true,
            isEndNewPeopleGuide = false,
            isGetNewPeopleBag = false,
        };

        // GetHBList is used as a count, and one HBData is created for each slot.
        playerInfo.hBDatas = new HBData[Singleton2<GameData>.Instance.GetHBList()];
        for (int i = 0; i < Singleton2<GameData>.Instance.GetHBList(); i++)
        {
            playerInfo.hBDatas[i] = new HBData();
            playerInfo.hBDatas[i].curPro = 0;
            playerInfo.hBDatas[i].isGet = false;
            playerInfo.hBDatas[i].isGetHBCoin = false;
        }

        // Needs the tables already loaded, which InitInfo does before calling here.
        InitYaSuiValus(GetYSNum());

        SavePlayerInfo();
    }

    /// <summary>
    /// Builds num entries at zero fill. Entry i takes ManyFillTimes from the row with id i+1, so
    /// ids must run from 1 to num; e.g. num 3 reads ids 1, 2 and 3.
    /// </summary>
    public void InitYaSuiValus(int num)
    {
        playerInfo.yasuiDates=new List<YasuiDate>();
        
        for (int i = 0; i < num; i++)
        {
            YasuiDate yasuiDate=new YasuiDate();
            yasuiDate.fill = 0;
            yasuiDate.isGetAward = false;
            yasuiDate.multipleTimes = Singleton2<StaticData>.Instance.GetYSConfig(i).ManyFillTimes;
            playerInfo.yasuiDates.Add(yasuiDate);
        }
    }
    
    public void SavePlayerInfo()
    {
        SavePlayerInfo(ArchiveFilePath, playerInfo);
    }

    /// <summary>
    /// Reads the file only while nothing is cached, and returns null when no save exists.
    /// </summary>
    public PlayerInfo GetPlayerInfo()
    {
        if (playerInfo == null)
            playerInfo = LoadPlayerInfo(ArchiveFilePath);

        return playerInfo;
    }

    /// <summary>
    /// The first row for each Id wins: later rows with the same Id are skipped, and repeat calls
    /// add only ids not yet present.
    /// </summary>
    public void LoadInfo()
    {
        var levelConfigs = GetInfoList<LevelConfig>();
        foreach (var v in levelConfigs)
        {
            if (!questionDic.ContainsKey(v.Id))
            {
                questionDic.Add(v.Id, v);
            }
        }

        var cashGeziConfigs = GetInfoList<CashGeziConfig>();
        foreach (var v in cashGeziConfigs)
        {
            if (!cashGeZiDic.ContainsKey(v.Id))
            {
                cashGeZiDic.Add(v.Id, v);
            }
        }

        var pets = GetInfoList<PetConfig>();
        foreach (var v in pets)
        {
            if (!petDic.ContainsKey(v.Id))
            {
                petDic.Add(v.Id, v);
            }
        }

        var getConfigs = GetInfoList<GetFillConfig>();
        foreach (var v in getConfigs)
        {
            if (!getFillDic.ContainsKey(v.Id))
            {
                getFillDic.Add(v.Id, v);
            }
        }

        var yaSuiConfigs = GetInfoList<YaSuiConfig>();
        foreach (var v in yaSuiConfigs)
        {
            if (!yaSuiDic.ContainsKey(v.Id))
            {
                yaSuiDic.Add(v.Id,v);
            }
        }
    }
    
    /// <summary>
    /// CreateText creates or truncates the file, and the whole record is written as one JSON line.
    /// Only the write sits inside the try, so a failure in serialization or in opening the file
    /// propagates instead of being logged.
    /// </summary>
    public void SavePlayerInfo(string filePath, PlayerInfo info)
    {
        var json = JsonMapper.ToJson(info);

        var fs = new System.IO.FileInfo(filePath);
        System.IO.StreamWriter sw = fs.CreateText();
        try
        {
            sw.WriteLine(json);
            sw.Close();
            sw.Dispose();
        }
        catch
        {
            Debug.Log("存档失败");
        }
    }

    /// <summary>
    /// Returns null for a missing or empty file, or when reading or parsing fails, which is logged.
    /// A failure to open the reader propagates.
    /// </summary>
    public PlayerInfo LoadPlayerInfo(string filePath)
    {
        PlayerInfo info = null;
        if (!System.IO.File.Exists(filePath))
            return null;
        System.IO.StreamReader rd = new System.IO.StreamReader(filePath);
        if (rd == null)
            return null;
        try
        {
            string json = rd.ReadToEnd();
            if (json.Length > 0)
            {
                info = JsonMapper.ToObject<PlayerInfo>(json);
            }
        }
        catch
        {
            Debug.Log("读档错误");
        }

        rd.Close();
        rd.Dispose();
        return info;
    }
    
    public List<T> GetInfoList<T>() where T : EERowData
    {
        return _eeDataManager.GetList<T>();
    }
    
    public T GetInfo<T>(int id) where T : EERowData
    {
        return _eeDataManager.Get<T>(id);
    }
    
    /// <summary>
    /// Keeps the order of idList, drops ids that have no row, and adds a row again for each
    /// repeated id.
    /// </summary>
    public List<T> GetInfoListInId<T>(List<int> idList) where T : EERowData
    {
        List<T> list=new List<T>();
        foreach (var v in idList)
        {
            var config = GetInfo<T>(v);
            if (config != null)
            {
                list.Add(config);
            }
        }

        return list;
    }
    
    public int GetYSNum()
    {
        return _eeDataManager.GetList<YaSuiConfig>().Count;
    }

    /// <summary>
    /// Maps a zero-based index to the 1-based row id, e.g. 0 to 1.
    /// </summary>
    public YaSuiConfig GetYSConfig(int i)
    {
        return _eeDataManager.Get<YaSuiConfig>(i+1);
    }
    
    
}
