using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Single point of classification for the five-level ETL complexity scale, from Very Easy to
/// Very Complex.
/// </summary>
public static class EtlComplexityRule
{
    public const string VeryEasy = "Very Easy";
    public const string Easy = "Easy";
    public const string Medium = "Medium";
    public const string Complex = "Complex";
    public const string VeryComplex = "Very Complex";

    /// <summary>How many Critical issues classify a package Very Complex on severity alone.</summary>
    private const int CriticalVeryComplexThreshold = 20;

    /// <summary>
    /// Classifies from the EWI count and the severities present in the issue histogram.
    /// </summary>
    public static string Classify(int ewiCount, IReadOnlyDictionary<string, int> allIssueSeverityFrequency)
    {
        ArgumentNullException.ThrowIfNull(allIssueSeverityFrequency);

        // With no EWIs the histogram is never consulted.
        if (ewiCount == 0)
        {
            return VeryEasy;
        }

        var critical = GetCount(allIssueSeverityFrequency, "Critical");
        var hasHigh = GetCount(allIssueSeverityFrequency, "High") > 0;
        var hasMedium = GetCount(allIssueSeverityFrequency, Medium) > 0;
        var hasLow = GetCount(allIssueSeverityFrequency, "Low") > 0;

        // Twenty or more Critical issues outrank every other severity; 1 to 19 Critical issues
        // rate the same as any High.
        if (critical >= CriticalVeryComplexThreshold)
        {
            return VeryComplex;
        }

        if (hasHigh || critical > 0)
        {
            return Complex;
        }

        if (hasMedium)
        {
            return Medium;
        }

        if (hasLow)
        {
            return Easy;
        }

        // EWIs exist but no known severity is in the histogram, so the package gets the highest
        // rating.
        return VeryComplex;
    }

    /// <summary>Case-insensitive lookup that avoids re-allocating the dict.</summary>
    private static int GetCount(IReadOnlyDictionary<string, int> hist, string key)
    {
        // Fast path: if the dict has an OrdinalIgnoreCase comparer, hit the indexer directly.
        if (hist is Dictionary<string, int> d &&
            ReferenceEquals(d.Comparer, StringComparer.OrdinalIgnoreCase))
        {
            // The fast path only applies when the comparer is the exact OrdinalIgnoreCase
            // instance; any other dictionary takes the scan.
            return d.TryGetValue(key, out var n) ? n : 0;
        }

        // Slow path: case-insensitive scan.
        foreach (var kvp in hist)
        {
            if (string.Equals(kvp.Key, key, StringComparison.OrdinalIgnoreCase))
            {
                // If several keys differ only by case, the first one enumerated wins and the rest
                // are not summed.
                return kvp.Value;
            }
        }
        return 0;
    }
}
