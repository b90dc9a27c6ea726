/*
 * Treats a non-empty string as a regular expression when it holds any character other than an
 * ASCII letter or digit.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class StringUtils
{
    private const string MatchRegularExpression = @"^[A-Za-z0-9]+$";

    public static bool IsRegularExpression(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        return !Regex.Match(value, MatchRegularExpression).Success;
    }
}
