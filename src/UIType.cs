/// <summary>
/// ui 层级 枚举
/// </summary>
public enum UIType
{
    Normal,//普通界面
    Fixed,//固定界面
    PopUp,//弹出界面
    /// <summary>
    /// None is last and equals 3; the default value is Normal, not None.
    /// </summary>
    None,
}
