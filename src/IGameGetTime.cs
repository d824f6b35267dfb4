using System;

/// <summary>
/// Server time is exposed both as a DateTime and as a string timestamp.
/// </summary>
public interface IGameGetTime
{
    /// <summary>
    /// 服务器真实时间
    /// </summary>
    DateTime TrueTime { get; set; }
    string TimeStamp { get; set; }

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    string GetServerTimestamp();
}
