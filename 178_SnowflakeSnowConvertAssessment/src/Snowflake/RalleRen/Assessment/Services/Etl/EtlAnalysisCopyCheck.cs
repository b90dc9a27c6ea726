using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Spots copy-paste ETL analyses by comparing long sentences: an analysis that repeats sentences of another package's analysis has most likely been copied from it.
/// </summary>
internal static partial class EtlAnalysisCopyCheck
{
    /// <summary>
    /// A sentence this long is rarely shared by chance between unrelated packages, so it counts as copied content.
    /// </summary>
    internal const int MinSentenceWords = 8;

    /// <summary>
    /// Sentences kept in common with another package before the analysis is reported as a copy.
    /// </summary>
    internal const int MaxSharedSentences = 1;

    /// <summary>
    /// A break comes after sentence-ending punctuation followed by whitespace, or at a blank line,
    /// so paragraphs without a final full stop still split.
    /// </summary>
    [GeneratedRegex(@"(?<=[.!?])\s+|\n[ \t\r]*\n\s*", RegexOptions.None, "en-US")]
    private static partial Regex SentenceBreakRegex();

    [GeneratedRegex(@"\s+", RegexOptions.None, "en-US")]
    private static partial Regex WhitespaceRegex();

    /// <summary>
    /// Finds another package whose analysis repeats sentences of the given one.
    /// </summary>
    /// <param name="analysis">The analysis text being saved.</param>
    /// <param name="others">The saved analyses of the other packages; sentences are compared after trimming, collapsing whitespace and lower-casing.</param>
    /// <returns>The first package repeating more than <see cref="MaxSharedSentences"/> sentences, or <c>null</c> when none does.</returns>
    internal static EtlAnalysisCopyMatch? FindCopy(string analysis, IEnumerable<(string Package, string? Analysis)> others)
    {
        ArgumentNullException.ThrowIfNull(analysis);
        ArgumentNullException.ThrowIfNull(others);

        var sentences = LongSentences(analysis);
        // With at most one long sentence the threshold can never be passed, so no package is
        // compared.
        if (sentences.Count <= MaxSharedSentences)
        {
            return null;
        }

        foreach (var (package, saved) in others)
        {
            if (string.IsNullOrWhiteSpace(saved))
            {
                continue;
            }

            // Both sides are sets, so a sentence repeated within one analysis is counted only
            // once.
            var shared = sentences.Intersect(LongSentences(saved!), StringComparer.Ordinal).ToList();
            if (shared.Count > MaxSharedSentences)
            {
                // Only the first package over the limit is reported, in the order the caller
                // supplies them.
                return new EtlAnalysisCopyMatch(package, shared);
            }
        }
        return null;
    }

    private static HashSet<string> LongSentences(string text)
    {
        var sentences = new HashSet<string>(StringComparer.Ordinal);
        foreach (var sentence in SentenceBreakRegex().Split(text))
        {
            // After collapsing whitespace each single space separates two words, so a split on
            // spaces gives the word count; for example, "Loads the daily sales file into the
            // staging table." counts as nine words.
            var normalized = WhitespaceRegex().Replace(sentence.Trim(), " ").ToLowerInvariant();
            if (normalized.Length != 0 && normalized.Split(' ').Length >= MinSentenceWords)
            {
                sentences.Add(normalized);
            }
        }
        return sentences;
    }
}

/// <summary>
/// The package an analysis was found to share content with.
/// </summary>
/// <param name="PackagePath">The path of the matching package.</param>
/// <param name="SharedSentences">The long sentences the two analyses have in common.</param>
internal sealed record EtlAnalysisCopyMatch(string PackagePath, IReadOnlyList<string> SharedSentences);
