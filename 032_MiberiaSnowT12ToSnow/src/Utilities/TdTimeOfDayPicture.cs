/*
 * Accepts time pictures made only of HH, MI and SS joined by colons, in any case, and reports the
 * picture's length as its width.
 */
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow.Utilities;

public static class TdTimeOfDayPicture
{
    private static readonly Regex TimeOfDayPattern = new(
        @"^(?:HH|MI|SS)(?::(?:HH|MI|SS))*\z",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static bool TryGetWidth(string format, out int width)
    {
        width = 0;
        if (string.IsNullOrEmpty(format) || !TimeOfDayPattern.IsMatch(format))
            return false;

        // HH:MI:SS gives width 8; repeats such as HH:HH also match.
        width = format.Length;
        return true;
    }
}
