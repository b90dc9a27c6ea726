/*
 * Translates a BigQuery strftime-style format string into Snowflake format elements. A regex scans
 * for % tokens, the text between tokens is copied unchanged, and each token is swapped for its
 * mapped element. A token without a mapping is copied as it stands.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.BQToSnow;

public class BQFormatUtils
{
    public static string ConvertFormatToSnowflake(string originalFormat)
    {
        Dictionary<string, string> mapping = new()
        {
            {"%%", "%"},
            {"%a", "DY"},
            {"%A", "DAY"},
            {"%b", "MON"},
            {"%B", "MONTH"},
            {"%c", "DY MON DD HH24:MI:SS YYYY"},
            {"%C", "CC"},
            {"%d", "DD"},
            {"%D", "MM/DD/YY"},
            {"%e", "FMDD"},
            {"%E#S", "SS.FF#"},
            {"%E*S", "SS.FF#"},
            {"%F", "YYYY-MM-DD"},
            {"%g", "IYY"},
            {"%G", "IYYY"},
            {"%h", "MON"},
            {"%H", "HH24"},
            {"%I", "HH12"},
            {"%j", "DDD"},
            {"%k", "FMHH24"},
            {"%l", "FMHH12"},
            {"%m", "MM"},
            {"%M", "MI"},
            {"%p", "AM"},
            {"%P", "am"},
            {"%Q", "Q"},
            {"%r", "HH12:MI:SS AM"},
            {"%R", "HH24:MI"},
            {"%S", "SS"},
            {"%T", "HH24:MI:SS"},
            {"%u", "ID"},
            {"%U", "WW"},
            {"%V", "IW"},
            {"%w", "D-1"},
            {"%W", "IW"},
            {"%x", "MM/DD/YYYY"},
            {"%X", "HH24:MI:SS"},
            {"%y", "YY"},
            {"%Y", "YYYY"},
            {"%z", "TZHTZM"},
            {"%Z", "TZ"}
        };

        StringBuilder sb = new();
        int current = 0;

        // The pattern is greedy over letters, '#' and '*'. For example, "%Y-%m-%d" yields the
        // tokens %Y, %m and %d, and the dashes are copied, giving "YYYY-MM-DD". Letters directly
        // after a token join it, so "%dth" becomes one unmapped token that is kept verbatim.
        Regex regex = new("%[a-zA-Z#*]+");
        foreach (Match match in regex.Matches(originalFormat))
        {
            sb.Append(originalFormat, current, match.Index - current);
            string replacement = mapping.TryGetValue(match.Value, out string? value) ? value : match.Value;
            sb.Append(replacement);
            current = match.Index + match.Length;
        }

        // Copies the tail after the last token, or the whole input when nothing matched.
        sb.Append(originalFormat, current, originalFormat.Length - current);

        return sb.ToString();
    }
}
