using UnityEngine;

namespace UIFrame.ZeroLottery
{
    /// <summary>
    /// 零元抽奖界面接口
    /// </summary>
    public interface IBaseLotterZero
    {
        /// <summary>
        /// Each member handles one button or display area of the zero-cost lottery panel;
        /// implementers supply all of them.
        /// </summary>
        void ExitBtnLogic();

        /// <summary>
        /// 零元抽奖按钮点击逻辑
        /// </summary>
        void LotteryingClick();

        /// <summary>
        /// 我的抽奖单点击逻辑
        /// </summary>
        void MyLotteryInfoClick();

        /// <summary>
        /// 抽奖单item初始化
        /// </summary>
        void LotteryingAreaUiUpdate(Transform showAreaTrans);

        /// <summary>
        /// My抽奖单item初始化
        /// </summary>
        /// <param name="mtrans"></param>
        void MyLotteryInfoUiUpdate(Transform mtrans);

        /// <summary>
        /// 中奖战报按钮点击
        /// </summary>
        void RewardRecordClick();

        void RuleClick();

        void BulletinBoard();

        /// <summary>
        /// 打开中奖订单界面
        /// </summary>
        /// <param name="id"></param>
        void OpenRewardDirPanel(int id);

    }

}
