using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Assessment;

/// <summary>
/// Source-generated regex patterns for better performance.
/// These patterns are compiled at build time instead of runtime.
/// </summary>
internal static partial class RegexPatterns
{
    /// <summary>
    /// Matches "----" and "Start block" followed by a quoted 'BlockName'.
    /// Captures the block name in group 1.
    /// </summary>
    [GeneratedRegex(@"----\s*Start block\s+'([^']*)'", RegexOptions.CultureInvariant)]
    internal static partial Regex StartBlockPattern();

    /// <summary>
    /// Matches line numbers at the beginning of a line (e.g., "123 | ").
    /// </summary>
    [GeneratedRegex(@"^\d+ \| ")]
    internal static partial Regex LineNumberPrefixPattern();

    /// <summary>
    /// Matches words containing letters, digits, or apostrophes (normalized tokens).
    /// </summary>
    [GeneratedRegex(@"[A-Za-z0-9']+")]
    internal static partial Regex WordPattern();

    /// <summary>
    /// Splits text at sentence boundaries (after .!?) or paragraph breaks (double newlines).
    /// </summary>
    [GeneratedRegex(@"(?<=[.!?])\s+|\n[ \t\r]*\n\s*")]
    internal static partial Regex SentenceSplitPattern();

    /// <summary>
    /// Collapses all whitespace sequences to a single space.
    /// </summary>
    [GeneratedRegex(@"\s+")]
    internal static partial Regex WhitespacePattern();

    /// <summary>
    /// Detects paragraphs that start with "Classification :" (case insensitive, anchored to newline boundaries).
    /// </summary>
    [GeneratedRegex(@"(?:^|\n\n)\s*Classification\s*:", RegexOptions.IgnoreCase)]
    internal static partial Regex ClassificationParagraphPattern();

    /// <summary>
    /// Detects paragraphs that start with "Sources &amp; Destinations" or "Sources and Destinations" (case insensitive).
    /// </summary>
    [GeneratedRegex(@"(?:^|\n\n)\s*Sources\s*(?:&|and)\s*Destinations\s*:", RegexOptions.IgnoreCase)]
    internal static partial Regex SourcesDestinationsParagraphPattern();

    /// <summary>
    /// Detects paragraphs that start with "Purpose :" (case insensitive).
    /// </summary>
    [GeneratedRegex(@"(?:^|\n\n)\s*Purpose\s*:", RegexOptions.IgnoreCase)]
    internal static partial Regex PurposeParagraphPattern();

    /// <summary>
    /// Detects paragraphs that start with "Conversion :" (case insensitive).
    /// </summary>
    [GeneratedRegex(@"(?:^|\n\n)\s*Conversion\s*:", RegexOptions.IgnoreCase)]
    internal static partial Regex ConversionParagraphPattern();
}
