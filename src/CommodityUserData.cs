/*
 * Serializable name, ID and avatar ID tied to a game ID or reward code.
 */
using System;

[Serializable]
/// <summary>
/// 奖励码对应的用户信息
/// </summary>
public class CommodityUserData
{
    public string Name;

    public string ID;

    public string AvatarID;
}
