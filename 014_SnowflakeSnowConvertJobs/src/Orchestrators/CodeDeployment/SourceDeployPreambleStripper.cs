using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Prepares a definition for a source-system deploy. The scripts extracted from SQL Server carry
/// <c>GO</c> batch separators, which are a client-tool convention and not SQL the server can run,
/// so they are taken out before the text is sent.
/// </summary>
public static class SourceDeployPreambleStripper
{
    /// <summary>
    /// A line holding only <c>GO</c>, optionally with a repeat count and a trailing comment or
    /// semicolon, matched ignoring case.
    /// </summary>
    private static readonly Regex BatchSeparatorLine = new(
        @"^[ \t]*GO(?:[ \t]+\d+)?[ \t]*;?[ \t]*(?:--[^\r\n]*)?(?:\r\n|\n|\r|$)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline);

    /// <summary>
    /// Removes every batch-separator line. Text inside block comments and string literals that
    /// span lines is left as it is.
    /// </summary>
    public static string StripBatchSeparators(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            return content;
        }

        var protectedRanges = ProtectedRanges(content);
        return BatchSeparatorLine.Replace(content, match =>
            protectedRanges.Any(range => match.Index >= range.Start && match.Index < range.End)
                ? match.Value
                : string.Empty);
    }

    /// <summary>The spans of block comments and quoted literals, in which a GO line is not a separator.</summary>
    private static List<(int Start, int End)> ProtectedRanges(string text)
    {
        var ranges = new List<(int, int)>();
        var i = 0;
        while (i < text.Length)
        {
            var c = text[i];
            if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
            {
                var end = text.IndexOf('\n', i);
                i = end < 0 ? text.Length : end;
                continue;
            }
            if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
            {
                var end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                var stop = end < 0 ? text.Length : end + 2;
                ranges.Add((i + 2, stop));
                i = stop;
                continue;
            }
            if (c is '\'' or '"' or '[')
            {
                var close = c == '[' ? ']' : c;
                var j = i + 1;
                while (j < text.Length)
                {
                    if (text[j] == close)
                    {
                        // A doubled closing character stays inside the literal.
                        if (j + 1 < text.Length && text[j + 1] == close)
                        {
                            j += 2;
                            continue;
                        }
                        break;
                    }
                    j++;
                }
                var stop = Math.Min(j + 1, text.Length);
                ranges.Add((i + 1, stop));
                i = stop;
                continue;
            }
            i++;
        }
        return ranges;
    }
}
