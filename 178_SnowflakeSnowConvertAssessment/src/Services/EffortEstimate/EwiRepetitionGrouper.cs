using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>One issue a code unit reported: its code and severity bucket.</summary>
internal readonly record struct ReportedIssue(string Code, IssueSeverity Severity);

/// <summary>One object handed to the repetition grouping: its conversion status and reported issues.</summary>
internal readonly record struct PricedObject(ConversionOutcome Status, IReadOnlyList<ReportedIssue> Issues);

/// <summary>
/// Folds objects into EWI occurrence groups for the repetition pricing. An object counts once per
/// EWI code (and band) it carries, so a group's count is the number of objects sharing that EWI;
/// the band is the EWI's severity band. An object whose conversion is unsupported must be
/// redesigned as a whole: it counts once in the code-less Redesign group instead of per EWI.
/// Codes listed as non-repetitive, and the Redesign group, are priced at full price.
/// </summary>
internal static class EwiRepetitionGrouper
{
    public static IReadOnlyList<EwiOccurrenceGroup> Group(
        IReadOnlyList<PricedObject> objects,
        RepetitionParameters? parameters)
    {
        ArgumentNullException.ThrowIfNull(objects);

        var counts = new Dictionary<(string? Code, ComplexityBand Band), int>();
        foreach (var pricedObject in objects)
        {
            if (pricedObject.Status == ConversionOutcome.Unsupported)
            {
                Increment(counts, (null, ComplexityBand.Redesign));
                continue;
            }

            // Distinct per object: the same EWI reported several times in one object is one
            // occurrence of that object; the worst severity reported for the code decides its band.
            var bandByCode = new Dictionary<string, IssueSeverity>(StringComparer.Ordinal);
            foreach (var issue in pricedObject.Issues ?? [])
            {
                if (!EwiSelector.IsEwiCode(issue.Code))
                {
                    continue;
                }

                bandByCode[issue.Code] = bandByCode.TryGetValue(issue.Code, out var seen) && seen > issue.Severity
                    ? seen
                    : issue.Severity;
            }

            foreach (var (code, severity) in bandByCode)
            {
                Increment(counts, (code, BandOf(severity)));
            }
        }

        var nonRepetitive = parameters?.NonRepetitiveCodes;
        return counts
            .OrderBy(entry => BandOrder(entry.Key.Band))
            .ThenBy(entry => entry.Key.Code, StringComparer.Ordinal)
            .Select(entry => new EwiOccurrenceGroup(
                entry.Key.Code,
                entry.Key.Band,
                entry.Value,
                entry.Key.Code is null || (nonRepetitive?.Contains(entry.Key.Code) ?? false)))
            .ToList();
    }

    private static void Increment(Dictionary<(string? Code, ComplexityBand Band), int> counts, (string? Code, ComplexityBand Band) key)
        => counts[key] = counts.GetValueOrDefault(key) + 1;

    private static ComplexityBand BandOf(IssueSeverity severity) => severity switch
    {
        IssueSeverity.Critical => ComplexityBand.Critical,
        IssueSeverity.High => ComplexityBand.High,
        IssueSeverity.Medium => ComplexityBand.Medium,
        _ => ComplexityBand.Low,
    };

    private static int BandOrder(ComplexityBand band)
    {
        var index = 0;
        foreach (var candidate in ComplexityBands.All)
        {
            if (candidate == band)
            {
                return index;
            }
            index++;
        }
        return index;
    }
}
