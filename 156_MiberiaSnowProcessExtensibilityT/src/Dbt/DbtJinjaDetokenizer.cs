using System.Text.RegularExpressions;
using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Reinserts the dbt refs, sources and vars hidden behind
/// <see cref="JinjaMapEntry.Placeholder"/> once the rendering host has finished with them.
/// </summary>
/// <remarks>
/// Placeholders may come back quoted, qualified by other name parts or wrapped in a
/// <c>SELECT NULL</c> stub, so they are recognised by their shape and looked up in the map.
/// Anything the map does not name is left exactly as it arrived.
/// </remarks>
public static class DbtJinjaDetokenizer
{
    /// <summary>
    /// Matches a placeholder, bare or quoted, optionally preceded by qualifying name parts.
    /// Only the trailing component is looked up, and a hit replaces the whole match.
    /// </summary>
    private static readonly Regex PlaceholderPattern = new(
        @"(?:(?:[A-Za-z0-9_]+|""[^""]+"")\.)*(?:""__DBTJ_[RSV]_\d{4}__""|__DBTJ_[RSV]_\d{4}__)",
        RegexOptions.Compiled);

    /// <summary>
    /// A placeholder the host rendered as a <c>SELECT NULL AS</c> subquery instead of as a
    /// relation name.
    /// </summary>
    private static readonly Regex SelectNullStubPattern = new(
        @"\(\s*SELECT\s+NULL\s+AS\s+(?:""__DBTJ_[RSV]_\d{4}__""|__DBTJ_[RSV]_\d{4}__)\s*\)",
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

    /// <summary>
    /// A block comment holding nothing but a block placeholder; the whole comment is replaced.
    /// </summary>
    private static readonly Regex BlockCommentPattern = new(
        @"/\*\s*(__DBTJ_B_\d{4}__)\s*\*/",
        RegexOptions.Compiled);

    /// <summary>
    /// A block placeholder that appears without its surrounding comment.
    /// </summary>
    private static readonly Regex BareBlockTokenPattern = new(
        @"__DBTJ_B_\d{4}__",
        RegexOptions.Compiled);

    /// <summary>
    /// Returns <paramref name="text"/> with every mapped placeholder replaced by the expression
    /// it hides, leaving anything the map does not name byte-for-byte untouched.
    /// </summary>
    public static string Detokenize(string text, IEnumerable<JinjaMapEntry> entries)
    {
        if (string.IsNullOrEmpty(text) || entries is null)
        {
            return text ?? string.Empty;
        }

        // ToDictionary throws if two entries share a placeholder.
        var lookup = entries.ToDictionary(e => e.Placeholder, e => e.Original);
        if (lookup.Count == 0)
        {
            return text;
        }

        // Stubs are replaced before bare placeholders; otherwise the inner placeholder would be
        // restored and the SELECT NULL wrapper left around it.
        var restored = SelectNullStubPattern.Replace(text, match =>
        {
            var token = match.Value;
            // This skips past "AS" to reach the placeholder. Any miss keeps the whole stub
            // unchanged.
            var start = token.IndexOf('A') + 2;
            start = token.IndexOf("__DBTJ_", start, StringComparison.Ordinal);
            if (start < 0)
            {
                return match.Value;
            }

            var end = token.IndexOf(')', start);
            var placeholder = (end < 0 ? token.Substring(start) : token[start..end]).Trim().Trim('"');
            return lookup.TryGetValue(placeholder, out var original) ? original : match.Value;
        });

        restored = PlaceholderPattern.Replace(restored, match =>
        {
            // Only the final name part is looked up. For example, db."__DBTJ_R_0001__" is replaced
            // whole by the original text of R_0001, qualifiers included.
            var token = match.Value.Trim('"');
            var last = token.LastIndexOf('.');
            var trailing = (last < 0 ? token : token[(last + 1)..]).Trim('"');
            return lookup.TryGetValue(trailing, out var original)
                ? original
                : match.Value;
        });

        // Block placeholders are restored last, and a comment-wrapped one before a bare one, so
        // the comment markers go with it.
        restored = BlockCommentPattern.Replace(restored, match =>
            lookup.TryGetValue(match.Groups[1].Value, out var original)
                ? original
                : match.Value);

        restored = BareBlockTokenPattern.Replace(restored, match =>
            lookup.TryGetValue(match.Value, out var original)
                ? original
                : match.Value);

        return restored;
    }

    /// <summary>Counts the placeholders (refs, sources, vars and blocks) still left in
    /// <paramref name="text"/>.</summary>
    public static int CountRemainingPlaceholders(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        // Counts every placeholder shape, including any the map did not know, so a result above
        // zero means something was left unresolved.
        return Regex.Matches(text, @"__DBTJ_[RSVB]_\d{4}__").Count;
    }
}
