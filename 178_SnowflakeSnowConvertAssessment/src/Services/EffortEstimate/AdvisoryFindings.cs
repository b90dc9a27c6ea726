/*
 * Recognizes advisory note codes by trimming surrounding whitespace and testing either prefix
 * case-insensitively, so " ssc-prf-1 " matches, while null, empty or whitespace-only input returns
 * false.
 */
using System;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Shared recognizer for the advisory note families: SSC-NORVEVEX-* and
/// SSC-PRF-* codes.
/// </summary>
internal static class AdvisoryFindings
{
    private const string NorvevexPrefix = "SSC-NORVEVEX-";
    private const string PrfPrefix = "SSC-PRF-";

    public static bool IsNote(string? code)
    {
        // A whitespace-only code trims to an empty string, which is not null but starts with
        // neither prefix.
        var trimmed = code?.Trim();
        return trimmed is not null &&
               (trimmed.StartsWith(
                    NorvevexPrefix,
                    StringComparison.OrdinalIgnoreCase) ||
                trimmed.StartsWith(
                    PrfPrefix,
                    StringComparison.OrdinalIgnoreCase));
    }
}
