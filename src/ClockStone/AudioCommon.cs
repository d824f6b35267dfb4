/*
 * Enums for audio playback: how sub-items are picked, whether a sub-item is a clip or an item, and
 * the channel type, which sits outside the namespace.
 */
namespace ClockStone
{
    public enum AudioPickSubItemMode
    {
        Disabled,
        Random,
        RandomNotSameTwice,
        Sequence,
        SequenceWithRandomStart,
        AllSimultaneously,
        TwoSimultaneously,
        StartLoopSequenceWithFirst,
        RandomNotSameTwiceOddsEvens
    }

    public enum AudioSubItemType
    {
        Clip,
        Item,
    }
}

public enum AudioChannelType
{
    Default,
    Music,
    Ambience,
}
