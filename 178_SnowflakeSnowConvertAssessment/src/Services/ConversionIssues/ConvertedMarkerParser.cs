using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.CodeSync;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Maps header markers in converted source text to issue codes with a 1-based line.
/// Header format: <c>-- **SSC-EWI-XXX0001 - &lt;description&gt; **</c>. Lines without such a
/// header are scanned for active-resolve markers, keeping EWI codes only. Takes the
/// converted text in hand — the caller reads the file.
/// </summary>
public static partial class ConvertedMarkerParser
{
    /// <summary>
    /// Matches a issue header line; tolerates leading spaces/tabs and a trailing <c> **</c>
    /// (with optional whitespace). Code body is <c>[A-Z]+-)?(?:[A-Z]+)?[0-9]+</c> so both
    /// <c>SSC-EWI-PY-SPA0009</c> (PY prefix) and <c>SSC-EWI-MY0035</c> (plain) are captured.
    /// Description group (group 2) is whatever's between the ` - ` delimiter and the
    /// closing ` **`.
    /// </summary>
    [GeneratedRegex(
        @"^\s*--\s*\*\*\s*(SSC-EWI-(?:[A-Z]+-)?(?:[A-Z]+)?[0-9]+)(?:\s*-\s*(.*?))?\s*\*\*\s*$",
        RegexOptions.CultureInvariant)]
    private static partial Regex IssueHeader();

    /// <summary>
    /// Returns every issue marker found in <paramref name="convertedText"/>, in source
    /// order, with its 1-based line. Empty input or no markers yields an empty list.
    /// A line without a header is scanned for active-resolve markers; only EWI codes
    /// among them are kept.
    /// </summary>
    /// <param name="convertedText">The fileContent of the converted/reference file.</param>
    /// <returns>Header/comment hits in source order.</returns>
    public static IReadOnlyList<MarkerHit> Parse(string? convertedText)
    {
        if (string.IsNullOrEmpty(convertedText)) return Array.Empty<MarkerHit>();
        var hits = new List<MarkerHit>();
        // Splitting on '\n' alone keeps a trailing '\r' on CRLF lines; the header match trims it,
        // but the resolve-marker scan gets the raw line.
        string[] lines = convertedText.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // The header pattern is anchored at both ends, so a stray '\r' before the end would
            // make a CRLF header fail to match.
            Match m = IssueHeader().Match(lines[i].TrimEnd('\r'));
            if (m.Success)
            {
                // Group 2 is optional: a header written as "-- **SSC-EWI-MY0035 **" yields an
                // empty description, never null.
                var description = m.Groups[2].Success ? m.Groups[2].Value.Trim() : "";
                hits.Add(new MarkerHit(m.Groups[1].Value, description, i + 1));
                // A header line is not scanned again for resolve markers, so one line reports its
                // header code only once.
                continue;
            }

            // One line can yield several resolve markers; each EWI one becomes its own hit on the
            // same line number.
            foreach (var (code, text) in ActiveResolveMarkers.Extract(lines[i]))
            {
                if (ActiveResolveMarkers.IsEwiCode(code))
                    hits.Add(new MarkerHit(code, text ?? "", i + 1));
            }
        }
        return hits;
    }
}
