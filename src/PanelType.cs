/// <summary>
/// 界面类型 在这里 注册
/// </summary>
public enum PanelType
{

    /// <summary>
    /// None is 0, so an unset PanelType field reads as None.
    /// </summary>
    None,

    /// <summary>
    /// 主界面
    /// </summary>
    MainPanel,

    /// <summary>
    /// 打开红包
    /// </summary>
    OpenRedPanel,

    /// <summary>
    /// 红包雨
    /// </summary>
    RedPanel,

    /// <summary>
    /// 标题 标语界面
    /// </summary>
    TipPanel,

    /// <summary>
    /// 签到界面
    /// </summary>
    SignInPanel,

    /// <summary>
    /// 提现界面
    /// </summary>
    WithdrawPanel,

    /// <summary>
    /// 抽奖界面
    /// </summary>
    LotteryPanel,

    /// <summary>
    /// 分红
    /// </summary>
    ShareBonusPanel,

    GameWinPanel,

    /// <summary>
    /// 任务界面
    /// </summary>
    TaskPanel,

    /// <summary>
    /// 个人信息界面
    /// </summary>
    PlayerInfoPanel,

    /// <summary>
    /// 获得合成物品界面
    /// </summary>
    MergeRewardPanel,

    /// <summary>
    /// Members carry no explicit values, so inserting one anywhere shifts the integer of every
    /// later panel.
    /// </summary>
    Windows_Red,//打开彩蛋
    Windows_GetFreeBotany,//免费领一颗

    Windows_FreeUpgrade,// 免费升级

    Windows_InfoTip,  //信息提示框 有个按钮 要传节点 tipText


    Game_AutoMerge,//一键合并右侧 自动合成

    Game_FirePower,// 步兵 开火


    Windows_UnlockBotany,


    Windows_3_botany,
    Guidepanel_automeger, // 引导  一键合并
    ShareExplainPanel, // 说明面板

    SharesystemWindows_Reward, // 说明面板 


    /// <summary>
    /// 获奖界面
    /// </summary>
    WinPanel,
    /// <summary>
    /// 退出游戏
    /// </summary>
    ExitGamePanel,
    /// <summary>
    /// 回收建筑
    /// </summary>
    RecycleTipPanel,

    /// <summary>
    /// 零元抽奖  => BaseLotterPanel
    /// </summary>
    ZeroLotteryPanel,



    /// <summary>
    /// Values are positional, so new panels are safest added at the end, after TwoyuanOrderPanel.
    /// </summary>
    ShareSystem2, // 分享系统 2.0


    /// <summary>
    /// 离线奖励界面
    /// </summary>
    OffLineRewardPanel,


    /// <summary>
    /// 解锁植物
    /// </summary>
    UpLvRedPanel,



    /// <summary>
    /// 分享好友界面
    /// </summary>
    InviteFriendPanel,


    /// <summary>
    /// 2元任务订单
    /// </summary>
    TwoyuanOrderPanel,
}
