/*
 * Holds integer counts describing one wave: one count per object category, totals for schemas,
 * databases and missing objects, and a map of counts per object type.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// Computed wave statistics from the normalized catalog.
/// </summary>
public sealed record WaveSliceMetrics
{
    public required int ObjectCount { get; init; }
    public required int SqlObjectCount { get; init; }
    public required int EtlCount { get; init; }
    public required int ScriptCount { get; init; }
    public required int MacroCount { get; init; }
    public required int BteqCount { get; init; }
    public required int BiCount { get; init; }
    public required int SchemaCount { get; init; }
    public required int DatabaseCount { get; init; }
    public required int LoaderCount { get; init; }
    public required int MissingCount { get; init; }
    /// <summary>
    /// Maps each type string to its count, giving a finer breakdown than the category fields.
    /// </summary>
    public required IReadOnlyDictionary<string, int> TypeCounts { get; init; }
}
