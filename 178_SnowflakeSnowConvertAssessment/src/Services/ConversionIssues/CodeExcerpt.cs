using System.Linq;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Bounds code excerpts in exchange bundles: never ship a whole source file — a ±50-line window
/// around the finding, taken whole when the file has at most 101 lines. This keeps bundles small
/// while every excerpt stays inspectable.
/// </summary>
public static class CodeExcerpt
{
    /// <summary>Context lines kept on each side of the finding.</summary>
    public const int ContextLines = 50;

    /// <summary>Files with at most this many lines are embedded verbatim in a window.</summary>
    public const int ShortFileLineLimit = 101;

    /// <summary>
    /// The +/-50-line window around <paramref name="description" /> in converted SQL — or the whole
    /// file when it has at most <see cref="ShortFileLineLimit" /> lines. Falls back to the first
    /// <see cref="ShortFileLineLimit" /> lines when the description is not found.
    /// </summary>
    public static string ConvertedWindow(string content, string description)
    {
        if (string.IsNullOrEmpty(content))
        {
            return "";
        }

        // Splitting only on '\n' leaves '\r' on CRLF lines; it is kept and rejoined verbatim.
        var lines = content.Split('\n');
        // 101 lines equals one full window (50 + 1 + 50), so short files are returned whole.
        if (lines.Length <= ShortFileLineLimit)
        {
            return content;
        }

        var index = IndexOfDescription(lines, description);
        if (index < 0)
        {
            // Without a match, the head of the file is shown, capped at the same 101 lines.
            return string.Join('\n', lines.Take(ShortFileLineLimit));
        }

        // Clamped at both ends: a match on line 10 of 300 yields lines 0-60, 61 lines instead of
        // 101.
        var start = Math.Max(0, index - ContextLines);
        var end = Math.Min(lines.Length - 1, index + ContextLines);
        return string.Join('\n', lines.Skip(start).Take(end - start + 1));
    }

    /// <summary>
    /// Source-side view: ±50 lines around the first line carrying the EWI marker, or the
    /// first <see cref="ShortFileLineLimit" /> lines when none does.
    /// </summary>
    public static string ShrinkSource(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            return "";
        }

        var lines = content.Split('\n');

        // `--` is SQL's line comment; `Contains` tolerates leading whitespace and a trailing `\r`.
        var marker = -1;
        for (var i = 0; i < lines.Length; i++)
        {
            // Only the first marker is used; later markers fall in the window only if within 50
            // lines.
            if (lines[i].Contains("-- <<< EWI", StringComparison.Ordinal))
            {
                marker = i;
                break;
            }
        }

        if (marker < 0)
        {
            return string.Join('\n', lines.Take(ShortFileLineLimit));
        }

        var start = Math.Max(0, marker - ContextLines);
        var end = Math.Min(lines.Length - 1, marker + ContextLines);
        return string.Join('\n', lines.Skip(start).Take(end - start + 1));
    }

    /// <summary>
    /// ±<see cref="ContextLines" /> lines around line <paramref name="index" /> — or the whole file
    /// when it has at most <see cref="ShortFileLineLimit" /> lines. Empty when the index is outside
    /// the file.
    /// </summary>
    public static string Window(IReadOnlyList<string> lines, int index)
    {
        ArgumentNullException.ThrowIfNull(lines);
        // Out-of-range indices return empty even for short files, unlike ConvertedWindow, which
        // returns the whole file.
        if (index < 0 || index >= lines.Count)
        {
            return "";
        }

        if (lines.Count <= ShortFileLineLimit)
        {
            return string.Join('\n', lines);
        }

        var start = Math.Max(0, index - ContextLines);
        var end = Math.Min(lines.Count - 1, index + ContextLines);
        return string.Join('\n', lines.Skip(start).Take(end - start + 1));
    }

    private static int IndexOfDescription(string[] lines, string description)
    {
        // An empty description would match every line at index 0, so it counts as not found.
        if (string.IsNullOrEmpty(description))
        {
            return -1;
        }

        for (var i = 0; i < lines.Length; i++)
        {
            // Ordinal, case-sensitive substring match; the first occurrence wins.
            if (lines[i].Contains(description, StringComparison.Ordinal))
            {
                return i;
            }
        }

        return -1;
    }
}
