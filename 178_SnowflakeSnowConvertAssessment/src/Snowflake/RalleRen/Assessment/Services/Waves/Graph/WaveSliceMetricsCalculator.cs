/*
 * Turns a wave slice into the counts the visualizer shows, and tallies conversion outcomes for a
 * list of member ids. Measure resolves each member id to its unit and derives category, namespace,
 * database and type counts from those units, while anchor, loader and missing counts come straight
 * from the slice's own sets. Health resolves ids the same way and counts status labels.
 */
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

/// <summary>
/// Describes a slice in the terms the visualizer shows: unit mix, namespaces, and how the conversion of its
/// members went.
/// </summary>
internal static class WaveSliceMetricsCalculator
{
    public static WaveSliceMetrics Measure(CurGraph graph, WaveSlice slice)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(slice);

        // Indexes the graph directly, so every member id must resolve; the slice builders only add
        // resolved units as members.
        var members = slice.MemberIds.Select(id => graph.Units[id]).ToList();
        var categories = members.Select(WaveUnitFacts.Category).ToList();

        // Joining the upper-cased database and schema with a separator character keeps pairs like
        // "a"/"bc" and "ab"/"c" apart and ignores case; a null database adds nothing before the
        // separator, and units without a schema are not counted.
        var schemaCount = members
            .Select(unit => (database: WaveUnitFacts.Database(unit), schema: WaveUnitFacts.Schema(unit)))
            .Where(identity => identity.schema is not null)
            .Select(identity => identity.database?.ToUpperInvariant() + "\u001F" + identity.schema!.ToUpperInvariant())
            .Distinct(StringComparer.Ordinal)
            .Count();

        var databaseCount = members
            .Select(WaveUnitFacts.Database)
            .OfType<string>()
            .Select(database => database.ToUpperInvariant())
            .Distinct(StringComparer.Ordinal)
            .Count();

        // Anchors are kept out of MemberIds, so ObjectCount excludes the BI units counted
        // separately.
        return new WaveSliceMetrics
        {
            ObjectCount = members.Count,
            SqlObjectCount = categories.Count(category => category == "sql"),
            EtlCount = categories.Count(category => category == "etl"),
            ScriptCount = categories.Count(category => category == "script"),
            MacroCount = members.Count(WaveUnitFacts.IsMacro),
            BteqCount = members.Count(WaveUnitFacts.IsBteq),
            BiCount = slice.AnchorIds.Count,
            SchemaCount = schemaCount,
            DatabaseCount = databaseCount,
            LoaderCount = slice.LoaderIds.Count,
            MissingCount = slice.MissingIds.Count,
            TypeCounts = members
                .GroupBy(WaveUnitFacts.TypeLabel, StringComparer.Ordinal)
                .ToDictionary(group => group.Key, group => group.Count(), StringComparer.Ordinal)
        };
    }

    public static WaveConversionHealth Health(CurGraph graph, IEnumerable<string> memberIds)
    {
        ArgumentNullException.ThrowIfNull(graph);

        var members = memberIds.Select(id => graph.Units[id]).ToList();
        var statuses = members.Select(WaveUnitFacts.ConversionStatus).ToList();

        // Statuses are matched by exact text, so any other status falls in no bucket and the three
        // counts can sum to less than the member count.
        return new WaveConversionHealth
        {
            Clean = statuses.Count(status => status == "Success"),
            RequiresAttention = statuses.Count(status => status == "Require Attention"),
            NotConverted = statuses.Count(status => status == "Pending Conversion"),
            EwiCount = members.Sum(WaveUnitFacts.ActionableIssueCount)
        };
    }
}
