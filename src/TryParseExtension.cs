using System.Globalization;

/// <summary>
/// Number conversions that never throw.
/// </summary>
public static class TryParseExtension
{
    public static float IntToFloat(this int value)
    {
        return value;
    }

    /// <summary>
    /// The integer in the text, or 0 when it is not one.
    /// </summary>
    public static int TryParseInt(this string text)
    {
        int value;
        return int.TryParse(text, out value) ? value : 0;
    }

    /// <summary>
    /// The number in the text (with '.' as the decimal point), or 0 when it is not one.
    /// </summary>
    public static double TryParseDouble(this string text)
    {
        double value;
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
    }
}
