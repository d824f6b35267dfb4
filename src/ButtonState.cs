/// <summary>
/// Declaration order gives NoComplete 0, Complete 1 and GetReward 2.
/// </summary>
public enum ButtonState
{
    NoComplete, // 没有完成
    Complete, // 完成
    GetReward, // 领取
}
