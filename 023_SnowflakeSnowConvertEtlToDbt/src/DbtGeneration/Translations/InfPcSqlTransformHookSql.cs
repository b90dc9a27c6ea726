using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class InfPcSqlTransformHookSql
{
    private static readonly Regex HookLineBreaks = new(@"\r?\n", RegexOptions.Compiled);
    private static readonly Regex RedundantWhitespace = new(@"[ \t]{2,}", RegexOptions.Compiled);

    // Matches `--**<issue-name>- <message>**` (created by
    // `Miberia.Snow.Common.Issues.Language.WriteLineIssue`). The message can contain
    // `*` characters (e.g. "Wildcard **ALL** in column list") which would otherwise
    // break a naive `[^*]` regex. [\s\S]*? is non-greedy match-anything used with a
    // two-character terminator `**` that must end the line — works in any .NET regex.
    private static readonly Regex SnowConvertLineIssueMarker = new(
        @"--(\*\*\s*SSC-[A-Z0-9]+-\d+\s*-[\s\S]*?\*\*)(?=[ \t]*(?:\r?\n|$))",
        RegexOptions.Compiled | RegexOptions.IgnoreCase);

    /// <summary>
    /// Collapses a generated SQL transform into a single line for pre_hook / post_hook strings.
    /// </summary>
    internal static string ToSingleLineHook(string hookSql)
    {
        // Markers must become block comments before line breaks are collapsed; a `--` comment left
        // on one line would comment out all SQL after it.
        var withBlockMarkers = ConvertLineIssueMarkersToBlockComments(hookSql);
        // Replaces each LF or CRLF with one space, so "a\r\nb" becomes "a b".
        var lineBreaksCollapsed = HookLineBreaks.Replace(withBlockMarkers, " ");
        // Runs of two or more spaces or tabs shrink to one space, then the ends are trimmed;
        // single tabs are kept.
        return RedundantWhitespace.Replace(lineBreaksCollapsed, " ").Trim();
    }

    /// <summary>
    /// Converts <c>--**SSC-…**</c> line markers into block comments so they survive hook collapsing.
    /// </summary>
    internal static string ConvertLineIssueMarkersToBlockComments(string sql)
    {
        return SnowConvertLineIssueMarker.Replace(sql, "/* $1 */");
    }
}
