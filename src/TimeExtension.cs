using System;

/// <summary>
/// Time formatting and the conversions between local DateTime and millisecond timestamps.
/// </summary>
public static class TimeExtension
{
    static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Seconds as mm:ss, e.g. 75 gives "01:15". Negative seconds show as "00:00".
    /// </summary>
    public static string Second_TransFrom_Math(int seconds)
    {
        seconds = Math.Max(seconds, 0);
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// Seconds as hh:mm:ss, e.g. 3675 gives "01:01:15". Negative seconds show as "00:00:00".
    /// </summary>
    public static string Second_Trasnfrom_HMS(int seconds)
    {
        seconds = Math.Max(seconds, 0);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// Whole seconds of a span (fractions dropped).
    /// </summary>
    public static int GetCountSeconds(TimeSpan span)
    {
        return (int)span.TotalSeconds;
    }

    public static bool IsSameDay(this DateTime time, DateTime other)
    {
        return time.Date == other.Date;
    }

    /// <summary>
    /// The day of a time: its date at 00:00, so every time of one day gives an equal value.
    /// </summary>
    public static DateTime GetTimeSpan_day(this DateTime time)
    {
        return time.Date;
    }

    /// <summary>
    /// Milliseconds since the Unix epoch; a time that is not UTC is taken as local time.
    /// </summary>
    public static double DateTimeToTimeStampOnMillisecons(this DateTime time)
    {
        return (time.ToUniversalTime() - UnixEpoch).TotalMilliseconds;
    }

    /// <summary>
    /// Milliseconds since the Unix epoch back to local time.
    /// </summary>
    public static DateTime TimestampToDateTimeOnMillisecons(this double timestamp)
    {
        return UnixEpoch.AddMilliseconds(timestamp).ToLocalTime();
    }
}
