using System;

public static class StringExtension
{
    public static bool IsNullOrEmpty(this string text)
    {
        return string.IsNullOrEmpty(text);
    }

    /// <summary>
    /// Parses a time written by DateTime.ToString() (current culture); default when it is not one.
    /// </summary>
    public static DateTime StringToDateTime(this string text)
    {
        DateTime time;
        DateTime.TryParse(text, out time);
        return time;
    }

    /// <summary>
    /// Cleans a server text reply before it is parsed: surrounding whitespace and quotes removed,
    /// e.g. " \"1600000000000\"\n" gives "1600000000000".
    /// </summary>
    public static string AutoCheckString(this string text)
    {
        if (text == null)
        {
            return string.Empty;
        }
        return text.Trim().Trim('"', '\'').Trim();
    }
}
