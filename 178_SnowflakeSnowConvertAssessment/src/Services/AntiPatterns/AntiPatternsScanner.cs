using Snowflake.SnowConvert.Assessment.Models.AntiPatterns;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

/// <summary>
/// Distills raw code units into the slimmed, catalog-matched list consumed by the aggregator. Pure
/// (no I/O, no logging) so it can be tested in isolation against the embedded catalog.
/// </summary>
internal static class AntiPatternsScanner
{
    /// <summary>
    /// Returns only units with at least one catalog match, alongside the count of all input units
    /// so the summary can report coverage against the full registry.
    /// </summary>
    public static (IReadOnlyList<ScannedCodeUnit> ScannedUnits, int TotalCodeUnits) Scan(
        IReadOnlyList<CodeUnit> codeUnits,
        IReadOnlyDictionary<string, AntiPatternCatalogEntry> catalog)
    {
        var scannedUnits = new List<ScannedCodeUnit>();

        foreach (var codeUnit in codeUnits)
        {
            // Units with no issue list are skipped entirely and never appear in the output, though
            // they still count towards the total.
            if (codeUnit.Issues is null)
            {
                continue;
            }

            // Duplicate IssueCodes within one unit must sum rather than collide in dictionary building.
            var countsByCode = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (var issue in codeUnit.Issues)
            {
                // Null issues and codes absent from the catalog are dropped, so only catalog
                // patterns are ever reported.
                var code = issue?.Code;
                if (string.IsNullOrEmpty(code) || !catalog.ContainsKey(code))
                {
                    continue;
                }

                // A missing count adds zero, so such an issue still makes its unit appear with
                // that code at count 0.
                var count = issue!.Count ?? 0;
                // Codes differing only in case are merged under the first spelling seen, e.g. "ab"
                // 2 and "AB" 3 give one entry "ab" with 5.
                countsByCode[code] = countsByCode.TryGetValue(code, out var existing)
                    ? existing + count
                    : count;
            }

            if (countsByCode.Count == 0)
            {
                continue;
            }

            var source = codeUnit.Source;
            scannedUnits.Add(new ScannedCodeUnit
            {
                Id = codeUnit.Id ?? string.Empty,
                Name = source?.Name ?? codeUnit.Id ?? string.Empty,
                Schema = source?.Schema ?? string.Empty,
                ObjectType = source?.ObjectType?.ToString() ?? "Unknown",
                Kind = codeUnit.Kind?.ToString() ?? "Unknown",
                Wave = codeUnit.Planning?.Wave,
                MatchedIssues = countsByCode.Select(kv => new ScannedIssue
                {
                    Code = kv.Key,
                    Count = kv.Value,
                }).ToList(),
            });
        }

        return (scannedUnits, codeUnits.Count);
    }
}
