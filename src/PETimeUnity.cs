/// <summary>
/// Ordered from smallest to largest unit, with Millisecond 0 through Day 4.
/// </summary>
public enum PETimeUnity
{
    /// <summary>
    /// 毫秒
    /// </summary>
    Millisecond,
    /// <summary>
    /// 秒
    /// </summary>
    Second,
    /// <summary>
    /// 分钟
    /// </summary>
    Minute,
    /// <summary>
    /// 小时
    /// </summary>
    Hour,
    /// <summary>
    /// 天
    /// </summary>
    Day,
}
