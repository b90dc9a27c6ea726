/*
 * Converts a date-time format pattern by running a fixed list of regex replacements in array
 * order, each on the output of the one before. Matching is case-sensitive, and null or empty input
 * comes back unchanged.
 */
using System.Text.RegularExpressions;

namespace Miberia.Snow.HvToSnow.Utilities;

public static class HvFormatUtils
{
    /// <summary>
    /// Order and lookarounds keep rules from re-reading earlier output. dd becomes DD, which the
    /// single-D rules then skip, and HH becomes HH24, which the lone-H rule skips. The last Z rule
    /// passes over the Z inside TZH, TZM and TZR.
    /// </summary>
    private static readonly (Regex pattern, string replacement)[] FormatMappings = new[]
    {
        // Subseconds - longest first to prevent partial matches
        (new Regex("SSSS", RegexOptions.Compiled), "FF4"),
        (new Regex("SSS", RegexOptions.Compiled), "FF3"),
        (new Regex("SS", RegexOptions.Compiled), "FF2"),
        (new Regex("S(?!S)", RegexOptions.Compiled), "FF1"),

        // Date components
        (new Regex("yyyy", RegexOptions.Compiled), "YYYY"),
        (new Regex("yy", RegexOptions.Compiled), "YY"),
        (new Regex("dd", RegexOptions.Compiled), "DD"),
        (new Regex("d(?!d)", RegexOptions.Compiled), "DD"),
        (new Regex("(?<!D)DDD(?!D)", RegexOptions.Compiled), "DDD"),
        (new Regex("(?<!D)D(?!D)", RegexOptions.Compiled), "DDD"),

        // Time components
        (new Regex("HH", RegexOptions.Compiled), "HH24"),
        (new Regex("(?<!H)H(?!H)", RegexOptions.Compiled), "HH24"),
        (new Regex("hh", RegexOptions.Compiled), "HH12"),
        (new Regex("(?<!h)h(?!h)", RegexOptions.Compiled), "HH12"),
        (new Regex("mm", RegexOptions.Compiled), "MI"),
        (new Regex("m(?!m)", RegexOptions.Compiled), "MI"),
        (new Regex("ss", RegexOptions.Compiled), "SS"),
        (new Regex("s(?!s)", RegexOptions.Compiled), "SS"),
        (new Regex("a", RegexOptions.Compiled), "AM"),

        // Other components
        (new Regex("ww", RegexOptions.Compiled), "WW"),
        (new Regex("w(?!w)", RegexOptions.Compiled), "WW"),
        (new Regex("EEEE", RegexOptions.Compiled), "DAY"),
        (new Regex("EEE?", RegexOptions.Compiled), "DY"),

        // Timezone components - longest first
        (new Regex("XXX", RegexOptions.Compiled), "TZH:TZM"),
        (new Regex("XX", RegexOptions.Compiled), "TZHTZM"),
        (new Regex("X", RegexOptions.Compiled), "TZH"),
        (new Regex("zzz?z?", RegexOptions.Compiled), "TZR"),
        (new Regex("(?<!T)Z|Z(?![HMR])", RegexOptions.Compiled), "TZHTZM")
    };

    public static string ConvertToSnowflakeFormat(string hiveFormat)
    {
        if (string.IsNullOrEmpty(hiveFormat))
            return hiveFormat;

        var result = hiveFormat;
        
        // Example: yyyy-MM-dd HH:mm:ss.SSS becomes YYYY-MM-DD HH24:MI:SS.FF3. MM has no rule and
        // passes through, and ss becomes SS only after the subsecond rules have run, so it is
        // never turned into FF2.
        foreach (var (pattern, replacement) in FormatMappings)
        {
            result = pattern.Replace(result, replacement);
        }

        return result;
    }
}
