/*
 * Converts Teradata time format pictures into Snowflake format strings through one shared
 * instance. Every conversion uppercases the input and optionally removes spaces. It then rewrites
 * bare HH hours, turns S(n) fractional seconds into FFn, and maps T to AM and B to a space, in
 * that order. The output entry point also turns a six-digit 999999 picture into HH24MISS and makes
 * 24-hour hours explicit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow;

public class TimeFormatConvertUtils
{
    private const string SnowflakeHour12 = "HH12";
    private const string SnowflakeHour24 = "HH24";
    private const string SnowflakePackedTime = "HH24MISS";
    /// <summary>
    /// Matches a standalone HH that is not part of HHH and not followed by another H or a digit, so
    /// an existing HH12 or HH24 is left alone.
    /// </summary>
    private static readonly Regex HourElementRegex = new("(?<!H)HH(?![H0-9])", RegexOptions.Compiled);

    private static TimeFormatConvertUtils? instance;
    public static TimeFormatConvertUtils Instance
    {
        // Created on first access and reused afterwards.
        get { return instance ??= new TimeFormatConvertUtils(); }
    }

    /// <summary>
    /// Captures the digit or F inside S(...). Example: S(6) becomes FF6, and S(F) becomes FF.
    /// </summary>
    protected Regex FractionalSecondsRegex { get; set; } = new("S\\((\\d|F)\\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Applied after the hour rewrite. Because spaces are removed earlier, a B still yields a space
    /// in the final string.
    /// </summary>
    protected static Dictionary<string, string> FormatMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "T", "AM" },
        { "B", " "  }
    };

    #region Public Methods

    public string ConvertTeradataTimeFormat(string originalFormat, bool removeWhiteSpaces = true)
    {
        return ConvertTeradataTimeFormat(originalFormat, removeWhiteSpaces, false);
    }

    public string ConvertTeradataTimeFormatForOutput(string originalFormat, bool removeWhiteSpaces = true)
    {
        if (IsPackedDigitTimePicture(originalFormat))
        {
            return SnowflakePackedTime;
        }

        return ConvertTeradataTimeFormat(originalFormat, removeWhiteSpaces, explicitHour24: true);
    }

    /// <summary>
    /// Example: '999999' is trimmed of spaces and quotes to 999999 and counts as a packed time.
    /// 99999 or 99:99:99 does not.
    /// </summary>
    public static bool IsPackedDigitTimePicture(string? format)
    {
        if (string.IsNullOrWhiteSpace(format))
        {
            return false;
        }

        string trimmed = format.Trim().Trim('\'');
        if (trimmed.Length != 6)
        {
            return false;
        }

        foreach (char character in trimmed)
        {
            if (character != '9')
            {
                return false;
            }
        }

        return true;
    }

    #endregion

    #region Private Methods

    private string ConvertTeradataTimeFormat(string originalFormat, bool removeWhiteSpaces, bool explicitHour24)
    {
        string newFormat = originalFormat.ToUpper();

        if (removeWhiteSpaces)
        {
            newFormat = RemoveWhiteSpacesFromFormat(newFormat);
        }

        return ReplaceTimeFormats(newFormat, explicitHour24);
    }

    private string RemoveWhiteSpacesFromFormat(string originalFormat)
    {
        return originalFormat.Replace(" ", string.Empty);
    }

    private string ReplaceTimeFormats(string format, bool explicitHour24)
    {
        // Hour rewriting must come before the T mapping, because ReplaceFormatHH looks for T to
        // choose the 12-hour clock.
        format = ReplaceFormatHH(format, explicitHour24);
        format = ReplaceFractionalSeconds(format);

        var stringBuilder = new StringBuilder(format);
        foreach (string key in FormatMappings.Keys)
        {
            stringBuilder.Replace(key, FormatMappings[key]);
        }

        return stringBuilder.ToString();
    }

    private string ReplaceFractionalSeconds(string format)
    {
        var match = FractionalSecondsRegex.Match(format);

        if (match != null)
        {
            // The precision comes from the first match but replaces every match. Example:
            // HH:MI:SS.S(3) becomes HH:MI:SS.FF3.
            string precisionDigit = match.Groups[1].Value;
            string precision = string.Equals(precisionDigit, "F", StringComparison.OrdinalIgnoreCase)
                ? "FF"
                : "FF" + precisionDigit;
            return FractionalSecondsRegex.Replace(format, precision);
        }

        return format;
    }

    /// <summary>
    /// Example: HH:MI:SST becomes HH12:MI:SST here and HH12:MI:SSAM after mapping. Without T and
    /// outside output contexts, HH is returned unchanged.
    /// </summary>
    private string ReplaceFormatHH(string format, bool explicitHour24)
    {
        // When the format contains the AM/PM marker, the hour part must be 12-hour.
        if (format.Contains("T"))
        {
            return HourElementRegex.Replace(format, SnowflakeHour12);
        }

        // In output contexts, make the 24-hour clock explicit.
        if (explicitHour24)
        {
            return HourElementRegex.Replace(format, SnowflakeHour24);
        }

        return format;
    }

    #endregion
}
