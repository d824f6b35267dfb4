/*
 * Plain data shapes for the lottery: serialized UI references for a list row and for a code entry,
 * one prize's saved state, and a round's snapshot of all prizes keyed by id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UIFrame.ZeroLottery.UI.Logic;
namespace UIFrame.ZeroLottery
{
    /// <summary>
    /// Serializable so its UI references can be set in the Unity inspector on the row component.
    /// </summary>
    [Serializable]
    public class ListItemAttribute
    {
        public Image Icon;
        public Text Name;
        public Text HaveInfo;
        public Image SliderValue;

        /// <summary>
        /// Shown while a prize has no codes; BaseLotterZero forwards its click to UpLotteryProbBtn.
        /// </summary>
        public Button ClickLotteryBtn;
        /// <summary>
        /// Shown once a prize has codes; its label displays the code count followed by "00%".
        /// </summary>
        public Button UpLotteryProbBtn;

        public Transform DelayOpenRewardIcon;

        public Transform TimeBG;
        public Transform NoRewardIcon;

        public Action<ListItemBtnClickType> ClickType { get; set; }
    }

    public class ProjectAttribute
    {
        public int ID;
        /// <summary>
        /// 抽奖项目名
        /// </summary>
        public string Name;
        /// <summary>
        /// 已有抽奖码
        /// </summary>
        public int LotteryYards;
        /// <summary>
        /// 最大抽奖码
        /// </summary>
        public float MaxYards;
        /// <summary>
        /// 概率
        /// </summary>
        public int LotteryProb;

        /// <summary>
        /// 抽奖码列表
        /// </summary>
        public List<string> LotteryCode;

        /// <summary>
        /// 卡片开奖时间
        /// </summary>
        public DateTime OpenRewardTime;

        /// <summary>
        /// Left unset in current-round data; CommodityTimeDataMgr.GetAllData fills it with the
        /// round's code.
        /// </summary>
        public string RewardCode;
    }

    /// <summary>
    /// 商店信息
    /// </summary>
    public class CommodityData
    {
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime NowDateTime;


        /// <summary>
        /// 商品详情
        /// </summary>
        public Dictionary<int, ProjectAttribute> mDic_ProjectInfo;
    }

    /// <summary>
    /// 成员属性
    /// </summary>
    [Serializable]
    public class RewadCodeInfo
    {
        public Transform ThisTrans;
        public Image Icon;
        public Text CodeText;
    }
}
