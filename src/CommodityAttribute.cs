/*
 * Serializable record of one prize in one draw round: config id, round index, draw time, game ID,
 * name, quota and codes.
 */
using System;
using System.Collections.Generic;

[Serializable]
/// <summary>
/// 商品属性
/// </summary>
public class CommodityAttribute
{
    public int ID;

    public int Index;

    public string Time;

    public string GameID;//游戏id

    public string Name; //名称

    public int MaxCode; //商品数量
    
    public List<string> mCodeList;//生成的奖励码列表

    public CommodityAttribute() { }
    
}
