/*
 * Builds the evidence list for one use-case candidate from its slice, metrics, conversion health,
 * written tables and seed group. For checks each kind of signal in turn, adds those that apply
 * with a fixed weight, and returns them sorted by weight, highest first. Names and Count build the
 * detail text, turning ids into bare display names through the graph and falling back to the raw
 * id. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;

// The evidence behind a candidate, recorded where each judgment is made so the file can
// show it instead of asserting that it is a report.
internal static class CandidateSignals
{
    // Weighting orders the evidence; it is not a quality score for work.
    public const int ConsumerWeight = 3;
    public const int BusinessNameWeight = 2;
    public const int PresentationLayerWeight = 2;
    public const int CrossSchemaFlowWeight = 2;
    public const int LandsDataWeight = 1;
    public const int RelatedSeedsWeight = 1;
    public const int CleanConversionWeight = 1;
    /// <summary>
    /// The only negative weight, so a missing-objects signal always sorts after every other signal.
    /// </summary>
    public const int MissingObjectsWeight = -1;

    // How many names a detail lists before summing up the rest.
    private const int NamesShown = 3;

    public static IReadOnlyList<UseCaseCandidateSignal> For(
        CurGraph graph, SeedGroup group, string label, IReadOnlyList<string> seedIds,
        WaveSlice slice, WaveSliceMetrics metrics, WaveConversionHealth conversion,
        IReadOnlyList<string> writes, IReadOnlyList<string> businessWrites)
    {
        var signals = new List<UseCaseCandidateSignal>();
        void Add(string kind, string detail, int weight) =>
            signals.Add(new UseCaseCandidateSignal { Kind = kind, Detail = detail, Weight = weight });

        // Anchors come first because they carry the highest weight; a slice with no anchors gets
        // no consumer signal.
        if (slice.AnchorIds.Count > 0)
        {
            Add("consumer",
                $"Serves {Count(slice.AnchorIds.Count, "report")}: {Names(graph, slice.AnchorIds)}",
                ConsumerWeight);
        }
        // The first place the name reads like a business product: the label, then the sink
        // names, then what gets written.
        var businessName = new[] { label }
            .Concat(seedIds.Select(id => CandidateNames.BareName(Name(graph, id))))
            .Concat(businessWrites.Select(id => CandidateNames.BareName(Name(graph, id))))
            .Select(name => (name, word: CandidateNames.BusinessWord(name)))
            .FirstOrDefault(entry => entry.word is not null);
        // When no name matches, FirstOrDefault yields the default tuple, whose word is null, so
        // this check also covers the empty case.
        if (businessName.word is not null)
        {
            Add("businessName", $"Name suggests a business output: \"{businessName.word}\" in {businessName.name}", BusinessNameWeight);
        }
        // Ids absent from the graph give null and are dropped by OfType, so only schemas of known
        // units are tested.
        var presentationSchema = seedIds.Concat(businessWrites)
            .Select(id => graph.TryGetUnit(id, out var unit) ? WaveUnitFacts.Schema(unit) : null)
            .OfType<string>()
            .FirstOrDefault(CandidateNames.IsPresentationSchema);
        if (presentationSchema is not null)
        {
            Add("presentationLayer", $"Lands in the presentation layer: schema {presentationSchema}", PresentationLayerWeight);
        }
        // Uses the indexer rather than TryGetUnit, so every member id must exist in graph.Units.
        // Schemas are grouped ignoring case and listed most frequent first.
        var schemas = slice.MemberIds
            .Select(id => graph.Units[id])
            .Where(unit => !WaveUnitFacts.IsContainer(unit))
            .Select(WaveUnitFacts.Schema)
            .OfType<string>()
            .GroupBy(schema => schema, StringComparer.OrdinalIgnoreCase)
            .OrderByDescending(group => group.Count())
            .Select(group => group.Key)
            .ToList();
        // Two schemas alone are not enough: for example, three schemas plus one ETL gives "Moves
        // data across 3 schemas", but three schemas with no ETL, script or write gives nothing.
        if (schemas.Count >= 2 && (metrics.EtlCount + metrics.ScriptCount > 0 || writes.Count > 0))
        {
            Add("crossSchemaFlow", $"Moves data across {schemas.Count} schemas: {string.Join(", ", schemas.Take(NamesShown))}", CrossSchemaFlowWeight);
        }
        if (writes.Count > 0)
        {
            Add("landsData", $"Writes {Count(writes.Count, "table")}: {Names(graph, writes)}", LandsDataWeight);
        }
        if (group.Seeds.Count > 1)
        {
            Add("relatedSeeds",
                group.IsFamily ? $"{group.Seeds.Count} related pipelines share the name \"{label}\"" : $"{group.Seeds.Count} end points share most of the objects they use",
                RelatedSeedsWeight);
        }
        // The ObjectCount check keeps an empty slice from claiming that all 0 objects convert
        // cleanly.
        if (metrics.ObjectCount > 0 && conversion.Clean == metrics.ObjectCount)
        {
            Add("cleanConversion", $"All {Count(metrics.ObjectCount, "object")} convert cleanly", CleanConversionWeight);
        }
        if (metrics.MissingCount > 0)
        {
            Add("missingObjects", $"Needs {Count(metrics.MissingCount, "object")} the project does not hold", MissingObjectsWeight);
        }
        // OrderByDescending is stable, so signals with equal weight keep the order they were added
        // in.
        return signals.OrderByDescending(signal => signal.Weight).ToList();
    }

    private static string Name(CurGraph graph, string id)
    {
        return graph.TryGetUnit(id, out var unit) ? WaveUnitFacts.DisplayName(unit) : id;
    }

    private static string Names(CurGraph graph, IEnumerable<string> ids)
    {
        // Names are sorted ignoring case so the shown three do not depend on id order.
        var names = ids.Select(id => CandidateNames.BareName(Name(graph, id))).Order(System.StringComparer.OrdinalIgnoreCase).ToList();
        var shown = string.Join(", ", names.Take(NamesShown));
        // With five names this gives "a, b, c and 2 more"; with three or fewer, only the list.
        return names.Count <= NamesShown ? shown : $"{shown} and {names.Count - NamesShown} more";
    }

    /// <summary>
    /// Count(1, "report") gives "1 report", while Count(0, "report") and Count(2, "report") get the
    /// plural.
    /// </summary>
    private static string Count(int count, string noun) => $"{count} {noun}{(count == 1 ? string.Empty : "s")}";
}
