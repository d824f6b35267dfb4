/*
 * Stores ZeroConfigAttribute entries keyed by integer id, with calls to add, look up by id and
 * list all.
 */
using System.Collections.Generic;

/// <summary>
/// 记录项目接口
/// </summary>
public interface IZeroConfigData 
{
    Dictionary<int, ZeroConfigAttribute> Dic_configdata { get; set; }

    void AddInfo(int id, string name, int maxGet);

    ZeroConfigAttribute GetInfo(int id);

    List<ZeroConfigAttribute> GetAllInfo();
}
