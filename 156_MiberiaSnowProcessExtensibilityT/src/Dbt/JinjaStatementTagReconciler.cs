using System.Text.RegularExpressions;
using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Reconciles statement placeholders whose count changed during Jinja
/// compilation.
/// <para>
/// Pass one removes <b>only</b> copies in excess of the count found in the
/// tokenized source. Pass two reinserts every placeholder that still occurs
/// fewer times than in the tokenized source: after the unique content line
/// that preceded it within its own statement in the tokenized source, or,
/// failing that, placed by its neighbours in tokenization order.
/// </para>
/// </summary>
internal static class JinjaStatementTagReconciler
{
    /// <summary>
    /// Matches a statement placeholder bare or wrapped in a block comment; used to find where the
    /// previous statement ended.
    /// </summary>
    private static readonly Regex StatementPlaceholderPattern = new(
        @"(?:/\*\s*)?__DBTJ_B_\d{4}__(?:\s*\*/)?",
        RegexOptions.Compiled);

    /// <summary>
    /// A line holding only a statement tag, optionally followed by a semicolon, is skipped when
    /// picking an anchor line.
    /// </summary>
    private static readonly Regex StatementTagOnlyLinePattern = new(
        @"^(?:/\*\s*)?__DBTJ_B_\d{4}__(?:\s*\*/)?;?$",
        RegexOptions.Compiled);

    private const string BlockOccurrenceTemplate =
        @"(?:/\*\s*{0}\s*\*/|{0})";

    internal static string Reconcile(
        string convertedText,
        string tokenizedSourceText,
        IEnumerable<JinjaMapEntry> entries,
        out int removedCount,
        out int reinsertedCount)
    {
        removedCount = 0;
        reinsertedCount = 0;

        if (string.IsNullOrEmpty(convertedText) || string.IsNullOrEmpty(tokenizedSourceText) || entries == null)
        {
            return convertedText ?? string.Empty;
        }

        // Sorted by source position so removal keeps the earliest copies in order and neighbour
        // lookup follows the tokenized order.
        var ordered = entries
            .Where(e => JinjaPlaceholderKinds.IsStatement(e.Placeholder))
            .OrderBy(e => e.Line)
            .ThenBy(e => e.Column)
            .ToList();
        if (ordered.Count == 0)
        {
            return convertedText;
        }

        var text = convertedText;

        // Pass one only trims surplus; a placeholder at or under its expected count is left for
        // pass two.
        foreach (var entry in ordered)
        {
            var expected = JinjaTextScanner.CountOccurrences(tokenizedSourceText, entry.Placeholder);
            if (JinjaTextScanner.CountOccurrences(text, entry.Placeholder) <= expected)
            {
                continue;
            }

            text = RemoveExtraOccurrences(text, entry.Placeholder, expected, out var removed);
            removedCount += removed;
        }

        foreach (var entry in ordered)
        {
            var expected = JinjaTextScanner.CountOccurrences(tokenizedSourceText, entry.Placeholder);
            var actual = JinjaTextScanner.CountOccurrences(text, entry.Placeholder);
            // One reinsertion per missing copy; each inserted copy is written as a block comment,
            // which CountOccurrences sees as one more.
            while (actual < expected)
            {
                text = ReinsertStatementTag(text, tokenizedSourceText, entry, ordered);
                reinsertedCount++;
                actual++;
            }
        }

        return text;
    }

    private static string ReinsertStatementTag(string text, string sourceText, JinjaMapEntry missing, List<JinjaMapEntry> ordered)
    {
        var token = "/* " + missing.Placeholder + " */";

        // 1. Anchor to the source text itself: the content line directly above
        //    the placeholder, within its own statement, in the tokenized model.
        //    It is used only when it occurs exactly once in the converted text.
        var sourceAnchor = FindSourceContentAnchor(sourceText, missing.Placeholder);
        if (sourceAnchor != null)
        {
            // An anchor found more than once is ambiguous and falls through to neighbour order,
            // e.g. a repeated "from x" line.
            var location = text.IndexOf(sourceAnchor, StringComparison.Ordinal);
            var lastLocation = text.LastIndexOf(sourceAnchor, StringComparison.Ordinal);
            if (location >= 0 && location == lastLocation)
            {
                return InsertAfterLineAt(text, location, token);
            }
        }

        // 2. Fall back to tokenization order: place before the nearest surviving
        //    statement that followed the missing tag in the tokenized model,
        //    otherwise after the nearest preceding one, otherwise append.
        return ReinsertByNeighbourOrder(text, missing, ordered, token);
    }

    /// <summary>
    /// The content line directly above the missing placeholder in the tokenized
    /// source, trimmed &#8212; or null when there is no content line above it
    /// within the placeholder's own statement.
    /// </summary>
    private static string? FindSourceContentAnchor(string sourceText, string placeholder)
    {
        // Only the first source occurrence of the placeholder is used to pick the anchor.
        var index = sourceText.IndexOf(placeholder, StringComparison.Ordinal);
        if (index < 0)
        {
            return null;
        }

        var precedingText = sourceText.Substring(0, index);

        // The placeholder's own statement starts after the nearest statement
        // placeholder above it.
        var scopeStart = 0;
        // The last match wins, so scope begins right after the nearest preceding statement
        // placeholder.
        foreach (Match match in StatementPlaceholderPattern.Matches(precedingText))
        {
            scopeStart = match.Index + match.Length;
        }

        var lines = sourceText.Substring(scopeStart, index - scopeStart).Split('\n');
        // Starts at Length - 2 because the final element is the partial line holding the
        // placeholder itself.
        for (var i = lines.Length - 2; i >= 0; i--)
        {
            var line = lines[i].TrimEnd('\r').Trim();
            if (line.Length == 0 || StatementTagOnlyLinePattern.IsMatch(line))
            {
                continue;
            }
            return line;
        }

        return null;
    }

    /// <summary>
    /// Places the reinserted tag on its own line: before the line of the nearest
    /// following entry present in the text, else after the line of the nearest
    /// preceding entry's last occurrence, else appended.
    /// </summary>
    private static string ReinsertByNeighbourOrder(string text, JinjaMapEntry missing, List<JinjaMapEntry> ordered, string token)
    {
        var index = ordered.FindIndex(e => string.Equals(e.Placeholder, missing.Placeholder, StringComparison.Ordinal));

        for (var i = index + 1; i < ordered.Count; i++)
        {
            var next = text.IndexOf(ordered[i].Placeholder, StringComparison.Ordinal);
            if (next < 0)
            {
                continue;
            }

            // Math.Max keeps LastIndexOf in range when the placeholder is at index 0, giving line
            // start 0.
            var lineStart = text.LastIndexOf('\n', Math.Max(0, next - 1)) + 1;
            return text.Substring(0, lineStart) + token + Environment.NewLine + text.Substring(lineStart);
        }

        for (var i = index - 1; i >= 0; i--)
        {
            var previous = text.LastIndexOf(ordered[i].Placeholder, StringComparison.Ordinal);
            if (previous < 0)
            {
                continue;
            }

            return InsertAfterLineAt(text, previous, token);
        }

        // When text lacks a final newline, one is added before the tag so it lands on its own
        // line.
        return text.EndsWith('\n')
            ? text + token + Environment.NewLine
            : text + Environment.NewLine + token;
    }

    private static string InsertAfterLineAt(string text, int index, string token)
    {
        // Inserts after the line holding index; on the last line with no newline it appends on a
        // new line.
        var lineEnd = text.IndexOf('\n', index);
        return lineEnd >= 0
            ? text.Substring(0, lineEnd + 1) + token + Environment.NewLine + text.Substring(lineEnd + 1)
            : text + Environment.NewLine + token;
    }

    private static string RemoveExtraOccurrences(string text, string placeholder, int keep, out int removed)
    {
        var seen = 0;
        var removedLocal = 0;
        // Built per call from the escaped placeholder; a block-comment wrapper is removed together
        // with the placeholder.
        var pattern = new Regex(string.Format(BlockOccurrenceTemplate, Regex.Escape(placeholder)), RegexOptions.Compiled);
        var result = pattern.Replace(text, match =>
        {
            seen++;
            // The first keep matches in text order survive; later ones are replaced with nothing.
            if (seen <= keep)
            {
                return match.Value;
            }

            removedLocal++;
            return string.Empty;
        });

        removed = removedLocal;
        return result;
    }
}
