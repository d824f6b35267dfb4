using System.Collections.Generic;

namespace UIFrame.ZeroLottery
{
    /// <summary>
    /// 零元抽奖记录接口 id 为中奖码
    /// </summary>
    public interface IPlayerLotteryDataInfo
    {
        /// <summary>
        /// Paired load and save for the records this interface exposes by id.
        /// </summary>
        void LoadData();
        void SaveData();

        /// <summary>
        /// 更新项目信息
        /// </summary>
        /// <param name="id"></param>               项目ID
        /// <param name="attribute"></param>        用于更新项目字段
        void UpdateData(int id, ProjectAttribute attribute);

        void ResetData();

        /// <summary>
        /// Looks up one record by the same id that UpdateData takes.
        /// </summary>
        ProjectAttribute GetData(int id);
        
        List<ProjectAttribute> GetAllData();

        /// <summary>
        /// 获取RewardDirPanel的开奖时间
        /// </summary>
        /// <returns></returns>
        System.DateTime GetOpenRewardTime();
    }
}
