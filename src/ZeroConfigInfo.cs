using System.Collections.Generic;

public class ZeroConfigInfo
{
    /// <summary>
    /// Static registry of five prize entries. Init must run before GetInfo or GetAllInfo, because
    /// the dictionary starts empty. Each entry allows 6.
    /// </summary>
    static IZeroConfigData mZeroConfigData = new ZeroConfigData();

    public static void Init()
    {
        mZeroConfigData.AddInfo(id: 1, name: "iphone12 pro max", maxGet: 6);
        mZeroConfigData.AddInfo(id: 2, name: "华为Mate30", maxGet: 6);
        mZeroConfigData.AddInfo(id: 3, name: "小米电视", maxGet: 6);
        mZeroConfigData.AddInfo(id: 4, name: "300元现金", maxGet: 6);
        mZeroConfigData.AddInfo(id: 5, name: "100元京东卡", maxGet: 6);
        
    }

    /// <summary>
    /// 根据id获取对应的数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ZeroConfigAttribute GetInfo(int id)
    {
        return mZeroConfigData.GetInfo(id);
    }

    public static List<ZeroConfigAttribute> GetAllInfo()
    {
        return mZeroConfigData.GetAllInfo();
    }
}

/// <summary>
/// 数据对象
/// </summary>
public class ZeroConfigData : IZeroConfigData
{
    private List<ZeroConfigAttribute> mlist;
    public Dictionary<int, ZeroConfigAttribute> Dic_configdata { get; set; } = new Dictionary<int, ZeroConfigAttribute>();

    public void AddInfo(int id, string name, int maxGet)
    {
        var att = new ZeroConfigAttribute() {id = id, name = name, maxGet = maxGet};
        Dic_configdata.AddData(id,att);
    }


    /// <summary>
    /// The list is built on the first call and cached. Entries added to the dictionary after that
    /// first call never appear in it.
    /// </summary>
    public List<ZeroConfigAttribute> GetAllInfo()
    {
        if (mlist == null)
        {
            mlist = new List<ZeroConfigAttribute>();

            foreach (var item in Dic_configdata)
            {
                mlist.Add(item.Value);
            }
        }
        
        return mlist;
    }

    public ZeroConfigAttribute GetInfo(int id)
    {
        // The lookup goes through the TryGet extension, so the result for an unknown id depends on
        // that helper.
        return Dic_configdata.TryGet<int, ZeroConfigAttribute>(id);
    }

}

public class ZeroConfigAttribute
{
    public int id;
    public string name;
    public int maxGet;
}
