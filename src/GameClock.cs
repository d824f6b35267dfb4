using System;

/// <summary>
/// The game's time: the clock that Tool.Utils.Time.GameClock2 keeps (system or server time,
/// advanced every second).
/// </summary>
public static class GameClock
{
    public static DateTime GetGameTime
    {
        get { return global::Tool.Utils.Time.GameClock2.GameClock.NowTime; }
    }
}
