/*
 * Names two countdown kinds, one for AttackFull and one for AutoMerge.
 */
namespace Tool.Utils.CountDown
{

    public enum CountDownType
    {
        AttackFull,
        AutoMerge
    }
}
