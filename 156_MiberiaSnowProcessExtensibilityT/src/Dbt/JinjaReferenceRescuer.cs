using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Rescues dependency placeholders that Jinja compilation left inside a line
/// comment instead of rendering them live.
/// <para>
/// <b>The repair.</b> For each dependency placeholder that was live in the
/// tokenized source but only occurs inside comments in the output, strip one
/// leading <c>--</c> marker level from every line of each comment run that holds
/// it. Lines carrying an SCT issue marker are never touched.
/// </para>
/// </summary>
internal static class JinjaReferenceRescuer
{
    internal static string Rescue(
        string convertedText,
        string tokenizedSourceText,
        IEnumerable<JinjaMapEntry> entries,
        out int rescuedCount)
    {
        rescuedCount = 0;
        if (string.IsNullOrEmpty(convertedText) || string.IsNullOrEmpty(tokenizedSourceText) || entries == null)
        {
            return convertedText ?? string.Empty;
        }

        // A placeholder gone from the output entirely is not swallowed; only one with a surviving
        // commented copy is rescued.
        var swallowed = FindSwallowedPlaceholders(convertedText, tokenizedSourceText, entries);
        if (swallowed.Count == 0)
        {
            return convertedText;
        }

        // Only comment runs that actually hold a swallowed reference may be
        // unwrapped.
        var lines = JinjaTextScanner.SplitLines(convertedText, out var lineEnding);
        // The whole contiguous comment run is unwrapped, not just the line holding the
        // placeholder, so a multi-line reference comes back intact.
        foreach (var index in FindCommentRunsHolding(lines, swallowed))
        {
            // An issue marker sharing the run is never unwrapped.
            if (JinjaTextScanner.IssueMarkerLinePattern.IsMatch(lines[index]))
            {
                continue;
            }
            // Only one "--" level is removed, so a line commented twice stays commented.
            lines[index] = JinjaTextScanner.StripOneCommentLevel(lines[index]);
        }

        // Counts placeholders, not lines: one run holding two swallowed references reports two.
        var result = string.Join(lineEnding, lines);
        rescuedCount = swallowed.Count(p => JinjaTextScanner.CountLiveOccurrences(result, p) > 0);
        return result;
    }

    /// <summary>
    /// Dependency placeholders live in the tokenized source but not live in the
    /// output while some (commented) copy of that placeholder survives.
    /// </summary>
    private static List<string> FindSwallowedPlaceholders(
        string convertedText,
        string tokenizedSourceText,
        IEnumerable<JinjaMapEntry> entries)
    {
        var swallowed = new List<string>();
        foreach (var entry in entries)
        {
            if (!JinjaPlaceholderKinds.IsDependency(entry))
            {
                continue;
            }
            // Live in the source, not live in the output, yet still present there: all three must
            // hold.
            if (JinjaTextScanner.CountLiveOccurrences(tokenizedSourceText, entry.Placeholder) > 0
                && JinjaTextScanner.CountLiveOccurrences(convertedText, entry.Placeholder) == 0
                && JinjaTextScanner.CountOccurrences(convertedText, entry.Placeholder) > 0)
            {
                swallowed.Add(entry.Placeholder);
            }
        }
        return swallowed;
    }

    /// <summary>Indices of every comment line that belongs to a comment run holding a swallowed reference.</summary>
    private static HashSet<int> FindCommentRunsHolding(List<string> lines, List<string> swallowed)
    {
        var indices = new HashSet<int>();
        for (var i = 0; i < lines.Count; i++)
        {
            if (!JinjaTextScanner.CommentLinePattern.IsMatch(lines[i])
                || !swallowed.Any(p => lines[i].Contains(p, StringComparison.Ordinal)))
            {
                continue;
            }

            var start = i;
            // Walks up and down over adjacent comment lines; a blank or code line ends the run.
            while (start > 0 && JinjaTextScanner.CommentLinePattern.IsMatch(lines[start - 1]))
            {
                start--;
            }
            var end = i;
            while (end + 1 < lines.Count && JinjaTextScanner.CommentLinePattern.IsMatch(lines[end + 1]))
            {
                end++;
            }
            for (var index = start; index <= end; index++)
            {
                indices.Add(index);
            }
        }
        return indices;
    }
}
