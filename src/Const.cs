using UnityEngine;

/// <summary>
/// Event ids for EventSystem.Register and Broadcast; each value must stay unique.
/// </summary>
public class Const
{
    //游戏页面
    public const int UpdateLevel = 101;//加载关卡数据

    //主界面
    public const int UpdatePetPanel = 102;//刷新宠物界面

    public const int UpdateGetHbFillPanel = 103;//每日领取格子

    public const int AddYaSuiFill = 104;//更新压岁卡
}
