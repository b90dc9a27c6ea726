using System.Text.RegularExpressions;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Low-level text scanning primitives for the dbt reconciliation stage.
/// These operate on plain strings and keep no state of their own.
/// </summary>
internal static class JinjaTextScanner
{
    /// <summary>Matches a line whose first non-blank characters start a line comment.</summary>
    internal static readonly Regex CommentLinePattern = new(@"^\s*--", RegexOptions.Compiled);
    /// <summary>
    /// A line comment carrying an SCT <c>SSC-EWI/NORVEVEX/PRF/OOS</c> issue code. Such a
    /// line must never be unwrapped as a swallowed-reference comment.
    /// </summary>
    internal static readonly Regex IssueMarkerLinePattern = new(
        @"^\s*--.*\bSSC-(?:EWI|NORVEVEX|PRF|OOS)-\d+",
        RegexOptions.Compiled);

    /// <summary>Counts non-overlapping occurrences of <paramref name="token"/> in <paramref name="text"/>.</summary>
    internal static int CountOccurrences(string text, string token)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(token))
        {
            return 0;
        }

        var count = 0;
        var index = text.IndexOf(token, StringComparison.Ordinal);
        while (index >= 0)
        {
            count++;
            // Resumes after the whole token, so "aaa" counts "aa" once.
            index = text.IndexOf(token, index + token.Length, StringComparison.Ordinal);
        }
        return count;
    }

    /// <summary>
    /// Counts non-overlapping occurrences of <paramref name="token"/> that are not
    /// commented out by a line comment.
    /// </summary>
    internal static int CountLiveOccurrences(string text, string token)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(token))
        {
            return 0;
        }

        var count = 0;
        var index = text.IndexOf(token, StringComparison.Ordinal);
        while (index >= 0)
        {
            if (!IsInsideLineComment(text, index))
            {
                count++;
            }
            index = text.IndexOf(token, index + token.Length, StringComparison.Ordinal);
        }
        return count;
    }

    /// <summary>
    /// Whether the character at <paramref name="index"/> sits after a <c>--</c>
    /// marker on its own line. Block comments are not considered.
    /// </summary>
    internal static bool IsInsideLineComment(string text, int index)
    {
        // Math.Max keeps the search in range at index 0; the line start is one past the previous
        // newline.
        var lineStart = text.LastIndexOf('\n', Math.Max(0, index - 1)) + 1;
        var markerIndex = text.IndexOf("--", lineStart, StringComparison.Ordinal);
        // Any "--" earlier on the line counts, including one inside a string literal.
        return markerIndex >= 0 && markerIndex < index;
    }

    /// <summary>Removes one level of line-comment marker (<c>-- </c>) from a single line.</summary>
    internal static string StripOneCommentLevel(string line)
    {
        var markerIndex = line.IndexOf("--", StringComparison.Ordinal);
        if (markerIndex < 0)
        {
            return line;
        }

        var prefix = line.Substring(0, markerIndex);
        var rest = line.Substring(markerIndex + 2);
        // Only one space after the marker is dropped, so indentation beyond it is kept.
        if (rest.StartsWith(' '))
        {
            rest = rest.Substring(1);
        }
        return prefix + rest;
    }

    /// <summary>Splits text into lines, using <c>\r\n</c> when the text contains it and <c>\n</c> otherwise.</summary>
    internal static List<string> SplitLines(string text, out string lineEnding)
    {
        // A single "\r\n" anywhere makes the whole text split on "\r\n", leaving stray '\r' in any
        // bare-\n lines.
        lineEnding = text.Contains("\r\n", StringComparison.Ordinal) ? "\r\n" : "\n";
        return text.Split(lineEnding, StringSplitOptions.None).ToList();
    }
}
