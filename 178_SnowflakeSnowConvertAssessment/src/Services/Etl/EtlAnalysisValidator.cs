/*
 * Checks free-form analysis text for shape and reports every problem it finds rather than stopping
 * at the first one. It requires at least two blank-line paragraph breaks and four headed sections:
 * Classification, Sources & Destinations, Purpose and Conversion. Each header must open the text
 * or follow a blank line. The header regexes decide whether a section is present, while
 * SplitSections finds the same headers by plain search and cuts out the bodies that are measured
 * against the size limits. An overlong Classification is the only case that produces a warning.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Implementation of <see cref="IEtlAnalysisValidator"/>.
/// </summary>
public sealed partial class EtlAnalysisValidator : IEtlAnalysisValidator
{
    /// <summary>
    /// These names double as the dictionary keys SplitSections produces, so they must match the
    /// section names below exactly under ordinal comparison.
    /// </summary>
    private const string ClassificationHeader = "Classification";
    private const string SourcesAndDestinationsHeader = "Sources & Destinations";

    /// <summary>
    /// A body below half of either minimum is "too brief"; below the full minimum it "lacks
    /// sufficient detail". For example, a Classification of 60 chars passes the 50 cutoff but fails
    /// 100.
    /// </summary>
    private const int ClassificationMinChars = 100;
    private const int ClassificationMinWords = 30;
    private const int OtherMinChars = 50;
    private const int OtherMinWords = 10;
    private const int ClassificationWarnAt = 250;
    private const int RequiredParagraphBreaks = 2;

    /// <summary>
    /// The \s* runs may also cover newlines, so a header can sit a few lines below the blank line.
    /// </summary>
    [GeneratedRegex(@"(?:^|\n\n)\s*Classification\s*:", RegexOptions.IgnoreCase, "en-US")]
    private static partial Regex ClassificationHeaderRegex();

    [GeneratedRegex(@"(?:^|\n\n)\s*Sources\s*(?:&|and)\s*Destinations\s*:", RegexOptions.IgnoreCase, "en-US")]
    private static partial Regex SourcesAndDestinationsHeaderRegex();

    [GeneratedRegex(@"(?:^|\n\n)\s*Purpose\s*:", RegexOptions.IgnoreCase, "en-US")]
    private static partial Regex PurposeHeaderRegex();

    [GeneratedRegex(@"(?:^|\n\n)\s*Conversion\s*:", RegexOptions.IgnoreCase, "en-US")]
    private static partial Regex ConversionHeaderRegex();

    /// <summary>
    /// Two or more spaces before a later header are what is left when paragraph breaks are lost.
    /// Classification is not in the alternation, so it never triggers this.
    /// </summary>
    [GeneratedRegex(@"  +(?:Sources\s*(?:&|and)\s*Destinations|Purpose|Conversion)\s*:", RegexOptions.IgnoreCase, "en-US")]
    private static partial Regex InlineHeaderRegex();

    /// <inheritdoc />
    public EtlAnalysisValidationResult Validate(string analysisText, string packagePath)
    {
        // Blank input returns a single error and skips every other check.
        if (string.IsNullOrWhiteSpace(analysisText))
        {
            return EtlAnalysisValidationResult.Invalid(["Analysis text is empty."], null);
        }

        var errors = new List<string>();
        var warnings = new List<string>();

        // Reject inline section headers: a header preceded by spaces instead of a blank line.
        if (InlineHeaderRegex().IsMatch(analysisText))
        {
            errors.Add($"Section header found inline (preceded by spaces). " +
                        $"Wrap the analysis in single quotes when passing it on the command line, " +
                        $"e.g. --ai-analysis 'Classification: ...'.");
        }

        // Shape checks (errors).
        var paragraphBreaks = CountOccurrences(analysisText, "\n\n");
        // Breaks are counted without overlap, so "\n\n\n\n" counts 2 and "\r\n\r\n" counts 0.
        if (paragraphBreaks < RequiredParagraphBreaks)
        {
            errors.Add(
                $"Analysis must contain at least {RequiredParagraphBreaks} blank-line paragraph breaks (found {paragraphBreaks}).");
        }

        var sections = new (string Name, Regex Regex, int MinChars, int MinWords)[]
        {
            (ClassificationHeader, ClassificationHeaderRegex(), ClassificationMinChars, ClassificationMinWords),
            (SourcesAndDestinationsHeader, SourcesAndDestinationsHeaderRegex(), OtherMinChars, OtherMinWords),
            ("Purpose", PurposeHeaderRegex(), OtherMinChars, OtherMinWords),
            ("Conversion", ConversionHeaderRegex(), OtherMinChars, OtherMinWords),
        };

        var sectionTexts = SplitSections(analysisText);

        foreach (var (name, regex, minChars, minWords) in sections)
        {
            if (!regex.IsMatch(analysisText))
            {
                errors.Add($"Missing required section: {name}.");
                continue;
            }

            // The regex tolerates spacing such as "Sources  &  Destinations" that the literal
            // search in SplitSections does not. In that case the section counts as present but its
            // size goes unchecked.
            if (!sectionTexts.TryGetValue(name, out var body))
            {
                continue;
            }

            var chars = body.Length;
            var words = CountWords(body);
            // Integer halving gives cutoffs of 50/15 for Classification and 25/5 for the other
            // sections.
            if (chars < minChars / 2 || words < minWords / 2)
            {
                errors.Add($"{name} section is too brief ({chars} chars, {words} words; need >= {minChars} chars / {minWords} words).");
            }
            else if (chars < minChars || words < minWords)
            {
                errors.Add(
                    $"{name} section lacks sufficient detail ({chars} chars, {words} words; need >= {minChars} chars / {minWords} words).");
            }

            // This is checked independently of the errors, so a failing result can still carry the
            // warning.
            if (name == ClassificationHeader && chars > ClassificationWarnAt)
            {
                warnings.Add($"{ClassificationHeader} is unusually long ({chars} chars). Consider trimming.");
            }
        }

        // Warnings are passed on in both outcomes.
        return errors.Count > 0
            ? EtlAnalysisValidationResult.Invalid(errors, warnings)
            : EtlAnalysisValidationResult.Valid(warnings);
    }

    private static int CountOccurrences(string haystack, string needle)
    {
        var count = 0;
        var idx = 0;
        while ((idx = haystack.IndexOf(needle, idx, StringComparison.Ordinal)) >= 0)
        {
            count++;
            // Skipping the whole needle keeps matches from overlapping.
            idx += needle.Length;
        }
        return count;
    }

    /// <summary>
    /// Only whitespace separates words, so punctuation stays attached and does not add to the
    /// count.
    /// </summary>
    private static int CountWords(string s) =>
        s.Split([' ', '\t', '\n', '\r'], StringSplitOptions.RemoveEmptyEntries).Length;

    private static Dictionary<string, string> SplitSections(string text)
    {
        var result = new Dictionary<string, string>(StringComparer.Ordinal);
        // Both spellings of the sources header are searched; the "and" form is stored under the
        // "&" key.
        var known = new[] { ClassificationHeader, SourcesAndDestinationsHeader, "Sources and Destinations", "Purpose", "Conversion" };

        var boundaries = new List<(int Index, string Name, int HeaderLength)>();
        foreach (var header in known)
        {
            var idx = 0;
            while ((idx = text.IndexOf(header, idx, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                var lead = idx;
                // Steps back over whitespace so the check below can look for a blank line anywhere
                // in the run before the header.
                while (lead > 0 && char.IsWhiteSpace(text[lead - 1]))
                {
                    lead--;
                }

                var atStart = lead == 0;
                var afterBlank = text.IndexOf("\n\n", lead, idx - lead, StringComparison.Ordinal) >= 0;
                if (atStart || afterBlank)
                {
                    var after = idx + header.Length;
                    // Only whitespace may come between the header word and the colon, as in the
                    // header regexes.
                    while (after < text.Length && char.IsWhiteSpace(text[after]))
                    {
                        after++;
                    }

                    if (after < text.Length && text[after] == ':')
                    {
                        var normalized = header == "Sources and Destinations" ? SourcesAndDestinationsHeader : header;
                        // The stored length covers the header, any whitespace and the colon, so the
                        // body starts just past the colon.
                        boundaries.Add((idx, normalized, (after - idx) + 1));
                    }
                }
                // Moves on past the header whether or not it qualified, so later occurrences are
                // still examined.
                idx += header.Length;
            }
        }

        // Sorting by position lets each body run up to the next header of any kind.
        boundaries.Sort((a, b) => a.Index.CompareTo(b.Index));
        for (var i = 0; i < boundaries.Count; i++)
        {
            var start = boundaries[i].Index + boundaries[i].HeaderLength;
            // The last header's body runs to the end of the text, and Trim drops the whitespace
            // left before the next header.
            var end = i + 1 < boundaries.Count ? boundaries[i + 1].Index : text.Length;
            var body = text.Substring(start, end - start).Trim();
            // If a header appears twice, the first body is kept.
            if (!result.ContainsKey(boundaries[i].Name))
            {
                result[boundaries[i].Name] = body;
            }
        }

        return result;
    }
}
