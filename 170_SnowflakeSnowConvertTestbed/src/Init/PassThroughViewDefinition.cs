#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Reads what a stored SQL source file says a view selects.
///
/// A regex: it only ever needs to recognise *one shape*, the whole body being a
/// <c>SELECT * FROM &lt;table&gt;</c>. Any text it cannot place gets the same
/// outcome as a file it cannot read: decline. A view this misses is one the
/// redirection does not get, never a wrong row.
/// </summary>
internal static partial class PassThroughViewDefinition
{
    /// <summary>
    /// One identifier: bracketed or double-quoted, with the closing delimiter
    /// doubled, or bare.
    /// </summary>
    private const string Part = @"(?:\[(?:[^\]]|\]\])+\]|""(?:[^""]|"""")+""|[\w$#]+)";

    /// <summary>
    /// A whole qualified name: one part or more, joined by dots.
    /// </summary>
    private const string QualifiedName = @$"{Part}(?:\s*\.\s*{Part})*";

    /// <summary>
    /// The relation the file's own view definition reads, or <c>null</c> when
    /// none can be established: the view is not there, its header is ambiguous,
    /// or its body is not <c>SELECT * FROM &lt;table&gt;</c>.
    /// </summary>
    public static string? SelectedRelation(string maskedSource, Snowflake.SnowConvert.CodeUnitRegistry.Source? identity)
    {
        // Every header in the file is found first, so a file that declares several views can still
        // have its own view picked out by name.
        var headers = ViewHeader().Matches(maskedSource);
        // A negative index means the view is absent or ambiguous, and both end in the same
        // decline.
        var own = OwnHeaderIndex(headers, identity);
        if (own < 0)
        {
            return null;
        }

        // The body runs from the end of the header to the next header, or to the
        // first terminator before it.
        var start = headers[own].Index + headers[own].Length;
        // The last header's body runs to the end of the file.
        var end = own + 1 < headers.Count ? headers[own + 1].Index : maskedSource.Length;
        // Only the first semicolon inside this header's span ends the body, and it is kept so the
        // body pattern can take its optional terminator.
        var cut = maskedSource.IndexOf(';', start, end - start);
        if (cut >= 0)
        {
            end = cut + 1;
        }

        // The body pattern is anchored at both ends, so any trailing clause such as WHERE or a
        // second join makes the match fail and the view is declined.
        var body = PassThroughBody().Match(maskedSource[start..end]);
        return body.Success ? body.Groups["relation"].Value : null;
    }

    /// <summary>
    /// The header that declares the view, or <c>-1</c> when no header or more
    /// than one can be said to be it.
    ///
    /// <para>By name, then by the registry's canonical name, and, while more than
    /// one is left, by schema, then database.</para>
    /// </summary>
    private static int OwnHeaderIndex(MatchCollection headers, Snowflake.SnowConvert.CodeUnitRegistry.Source? identity)
    {
        // Without a name no header can be matched, so the view is declined.
        if (string.IsNullOrWhiteSpace(identity?.Name))
        {
            return -1;
        }

        // The view's own name is the last segment of a header.
        var matches = WithSegment(headers, Enumerable.Range(0, headers.Count), fromEnd: 1, identity.Name);

        if (!string.IsNullOrWhiteSpace(identity.CanonicalName))
        {
            // The canonical name filters by matching suffix segments, so a header that carries
            // fewer qualifiers than the registry name can still count as a match.
            var registryName = IdentifierNormalizer.SplitQualifiedName(identity.CanonicalName.Trim());
            matches = matches
                .Where(i => IdentifierNormalizer.SameTableBySuffix(HeaderName(headers[i]), registryName))
                .ToList();
        }

        // Schema and database are used only to break a tie, so a header written without them is
        // not dropped while it is the only candidate left.
        if (matches.Count > 1 && !string.IsNullOrWhiteSpace(identity.Schema))
        {
            matches = WithSegment(headers, matches, fromEnd: 2, identity.Schema);
        }

        if (matches.Count > 1 && !string.IsNullOrWhiteSpace(identity.Database))
        {
            matches = WithSegment(headers, matches, fromEnd: 3, identity.Database);
        }

        // No match and several matches are both declined rather than guessed at.
        return matches.Count == 1 ? matches[0] : -1;
    }

    /// <summary>
    /// The header's name as written, one undelimited entry per segment.
    /// </summary>
    private static IReadOnlyList<string> HeaderName(Match header) =>
        header.Groups["segment"].Captures
            .Select(segment => IdentifierNormalizer.StripPart(segment.Value.Trim()))
            .ToList();

    /// <summary>
    /// Keeps the candidates whose segment at position fromEnd from the end equals wanted, ignoring
    /// case and delimiters; with fromEnd 2 on a.b.c that segment is b. A header with too few
    /// segments is dropped.
    /// </summary>
    private static List<int> WithSegment(
        MatchCollection headers,
        IEnumerable<int> candidates,
        int fromEnd,
        string wanted)
    {
        var undelimited = IdentifierNormalizer.StripPart(wanted.Trim());
        return candidates.Where(i =>
        {
            var segments = headers[i].Groups["segment"].Captures;
            return segments.Count >= fromEnd
                && string.Equals(
                    IdentifierNormalizer.StripPart(segments[segments.Count - fromEnd].Value.Trim()),
                    undelimited,
                    StringComparison.OrdinalIgnoreCase);
        }).ToList();
    }

    /// <summary>
    /// Every view header in the file, in order: <c>CREATE</c> or <c>REPLACE</c>,
    /// up to three words, <c>VIEW</c>, an optional <c>IF NOT EXISTS</c>, and a name
    /// of one segment or more.
    /// </summary>
    [GeneratedRegex(
        $@"\b(?:CREATE|REPLACE)\s+(?:\w+\s+){{0,3}}?VIEW\s+(?:IF\s+NOT\s+EXISTS\s+)?(?<segment>{Part})(?:\s*\.\s*(?<segment>{Part}))*",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex ViewHeader();

    /// <summary>
    /// <c>AS [LOCK[ING] ROW | [TABLE|VIEW|DATABASE] name [FOR|IN] ACCESS [MODE] [NOWAIT]] SEL[ECT] [table.]* FROM relation [[AS] alias]</c>,
    /// running to the terminator.
    /// </summary>
    [GeneratedRegex(
        $@"\A\s*AS\s+(?:LOCK(?:ING)?\s+(?:ROW\s+|(?:(?:TABLE|VIEW|DATABASE)\s+)?{QualifiedName}\s+)?(?:(?:FOR|IN)\s+)?ACCESS(?:\s+MODE)?(?:\s+NOWAIT)?\s+)?SEL(?:ECT)?\s+(?:{Part}\s*\.\s*)?\*\s*FROM\s+(?<relation>{QualifiedName})(?:\s+(?:AS\s+)?(?!(?:WHERE|JOIN|INNER|LEFT|RIGHT|FULL|CROSS|NATURAL|UNION|EXCEPT|MINUS|INTERSECT|SAMPLE|QUALIFY|GROUP|HAVING|ORDER|WITH|LIMIT|ON|USING|WINDOW|TOP)\b){Part})?\s*;?\s*\z",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex PassThroughBody();
}
