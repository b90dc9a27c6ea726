using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// One segment of a connector source read's <c>Usage.TableName</c>: either a constant
/// literal fragment, or one whole <c>#param#</c> host-parameter reference embedded in the
/// table name.
/// </summary>
/// <param name="Text">The raw segment text: a literal fragment, or one whole <c>#name#</c> token.</param>
/// <param name="IsParameterized">True when the segment is a <c>#param#</c> host-parameter reference.</param>
/// <param name="VarKey">The sanitized dbt variable key (the parameter name, <c>$</c> stripped); <c>null</c> for literal segments.</param>
/// <param name="RawToken">The token text between the <c>#</c> delimiters (e.g. <c>param</c> or <c>$param</c>); <c>null</c> for literal segments.</param>
public sealed record DsxTableNameSegment(string Text, bool IsParameterized, string? VarKey, string? RawToken);

/// <summary>
/// Segments a DataStage connector read's <c>Usage.TableName</c> into constant literal
/// fragments and whole <c>#param#</c> host-parameter references. A literal fragment that
/// still embeds a <c>#</c> (<c>a#b</c>) is reported via <see cref="HasMixedLiteralParameterSegment"/>.
/// </summary>
public static class DsxConnectorTableNameParser
{
    /// <summary>
    /// The "#...#" alternative is tried first at each position, so "#p#.tbl" yields the token "#p#"
    /// and the literal "tbl". Dots themselves are never captured as segments.
    /// </summary>
    private static readonly Regex SegmentPattern =
        new Regex(@"#[^#]*#|[^.]+", RegexOptions.Compiled);

    /// <summary>
    /// Parses a table name into constant literal fragments and whole <c>#param#</c> host-parameter references.
    /// </summary>
    /// <param name="rawTableName">The raw <c>Usage.TableName</c> value.</param>
    /// <returns>The parsed segments, in order; empty for a null or whitespace-only table name.</returns>
    public static IReadOnlyList<DsxTableNameSegment> Parse(string? rawTableName)
    {
        if (string.IsNullOrWhiteSpace(rawTableName))
        {
            return Array.Empty<DsxTableNameSegment>();
        }

        var segments = new List<DsxTableNameSegment>();
        foreach (Match match in SegmentPattern.Matches(rawTableName))
        {
            var text = match.Value;
            // A match is a parameter only when it both starts and ends with '#'. A literal such as
            // "a#b" falls to the else branch, which HasMixedLiteralParameterSegment reports.
            if (text.Length >= 2 && text[0] == '#' && text[^1] == '#')
            {
                // "##" yields an empty token and therefore an empty variable key.
                var rawToken = text[1..^1];
                segments.Add(new DsxTableNameSegment(text, true, SanitizeVarKey(rawToken), rawToken));
            }
            else
            {
                segments.Add(new DsxTableNameSegment(text, false, null, null));
            }
        }

        return segments;
    }

    /// <summary>
    /// True when a literal segment embeds a <c>#</c> that is not part of a whole <c>#param#</c> segment
    /// (e.g. <c>a#b</c>).
    /// </summary>
    public static bool HasMixedLiteralParameterSegment(IReadOnlyList<DsxTableNameSegment> segments)
    {
        return segments.Any(
            segment => !segment.IsParameterized && segment.Text.Contains('#'));
    }

    private static string SanitizeVarKey(string rawToken)
    {
        // Leading '$' characters are stripped and every other character that is not a letter,
        // digit or underscore becomes '_', so "$my-p" becomes "my_p". Different tokens can
        // therefore map to the same key.
        var name = rawToken.TrimStart('$');
        var sb = new StringBuilder(name.Length);
        foreach (var c in name)
        {
            sb.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
        }

        return sb.ToString();
    }
}
