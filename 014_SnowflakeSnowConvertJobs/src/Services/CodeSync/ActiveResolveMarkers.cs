using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.CodeSync;

/// <summary>
/// Pure discovery of ACTIVE resolve markers in raw user-copy code. "Active" means a live
/// marker — never one on a <c>--</c> comment line or inside a <c>/* */</c> block comment (such a
/// marker should be deleted, not resolved) and never an unparseable one.</summary>
public static partial class ActiveResolveMarkers
{
    /// <summary>Prefix of the EWI conversion codes.</summary>
    public const string EwiPrefix = "SSC-EWI-";

    /// <summary>
    /// Quick pre-check text; a line without it cannot hold a marker, so the regex is skipped.
    /// </summary>
    public const string ResolveMarkerPrefix = "!!!RESOLVE EWI!!!";

    private const string LineComment = "--";

    // The marker format: a comment opener of '/' and one or more '*', the code, an optional
    // description after a hyphen, the comment closer and an optional trailing '!!!'.
    /// <summary>The capture is an identifier (<c>SSC-EWI-00001</c>), never a bare <c>\w+</c>: the
    /// marker also lands INSIDE other constructs' <c>/*…*/</c> comments, and an unbounded capture
    /// overrunning the closing '*' fails the whole marker.</summary>
    [GeneratedRegex(@"!!!RESOLVE EWI!!!\s*/\*+\s*(SSC-(?:EWI|NORVEVEX|OOS|PRF)-(?:[A-Z]+-)?(?:[A-Z]+)?[0-9]+)(?:\s*-\s*([^*]+?))?\s*\*+/(?:!!!)?", RegexOptions.CultureInvariant)]
    private static partial Regex Marker();

    /// <summary>True when the code is an EWI conversion code (SSC-EWI-…).</summary>
    public static bool IsEwiCode(string code) =>
        !string.IsNullOrEmpty(code) && code.StartsWith(EwiPrefix, System.StringComparison.Ordinal);

    /// <summary>Every marker found in the text, in position order:
    /// (code, start offset of the marker).</summary>
    public static IEnumerable<(string Code, int Index)> MatchAll(string text)
    {
        foreach (Match match in Marker().Matches(text))
        {
            yield return (match.Groups[1].Value, match.Index);
        }
    }

    /// <summary>Parses the resolve markers present now, in position order: (code, engineer
    /// description or null). Empty when the line has no active marker.</summary>
    public static List<(string Code, string? Description)> Extract(string? line)
    {
        var markers = new List<(string Code, string? Description)>();
        // A line whose first non-blank text is "--" is entirely commented out, so none of its
        // markers are active, even ones that look valid.
        if (string.IsNullOrEmpty(line) ||
            !line.Contains(ResolveMarkerPrefix, System.StringComparison.Ordinal) ||
            line.TrimStart().StartsWith(LineComment, System.StringComparison.Ordinal))
        {
            return markers;
        }

        foreach (Match match in Marker().Matches(line))
        {
            if (IsInsideBlockComment(line, match.Index))
            {
                continue;
            }

            // A missing or blank description is null only when the hyphen part is absent; "- "
            // followed by text always yields the trimmed text.
            string? description = match.Groups[2].Success ? match.Groups[2].Value.Trim() : null;
            markers.Add((match.Groups[1].Value, description));
        }

        return markers;
    }

    /// <summary>True when the position falls inside a same-line <c>/* */</c> block comment that is
    /// not closed before it.
    /// </summary>
    public static bool IsInsideBlockComment(string line, int position)
    {
        // Walks the comments in order, jumping past each closed one; only comments opened before
        // the position count.
        for (int cursor = 0; cursor < position;)
        {
            int opening = line.IndexOf("/*", cursor, System.StringComparison.Ordinal);
            if (opening < 0 || opening >= position)
            {
                return false;
            }

            int closing = line.IndexOf("*/", opening + 2, System.StringComparison.Ordinal);
            // An opening with no closing before the position means the position is inside it, even
            // if the comment closes later on the line.
            if (closing < 0 || closing >= position)
            {
                return true;
            }

            cursor = closing + 2;
        }

        return false;
    }
}
