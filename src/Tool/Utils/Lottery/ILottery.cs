using Tool.Utils.Lottery;

namespace Tool.Utils.Lottery
{
    /// <summary>
    /// 抽奖接口
    /// </summary>
    public interface ILottery
    {
        /// <summary>
        /// 视频抽奖次数 id
        /// </summary>
        int[] VideoIndex { get; set; }

        /// <summary>
        /// 剩余次数
        /// </summary>
        int DayLotterys { get; set; }

        /// <summary>
        /// 冷却时间
        /// </summary>
        float CoolTimeInterval { get; set; }

        /// <summary>
        /// 开始抽奖
        /// </summary>
        /// <returns></returns>
        int StartLottery();
    }
}
