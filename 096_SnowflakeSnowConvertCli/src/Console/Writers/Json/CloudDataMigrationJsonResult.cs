/*
 * Turns a cloud data migration state into plain records for JSON output. From reads the state's
 * workflow fields, aggregated partition counts and per-table partition list, and rebuilds them as
 * the JSON-facing records below, optionally attaching a connection identity.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

public sealed record CloudDataMigrationJsonResult(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    string WorkflowName,
    bool IsFinished,
    string WorkflowStatus,
    DateTime Timestamp,
    int TotalTables,
    int PreprocessedTables,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    bool AllTablesPreprocessed,
    CloudDataMigrationAggregatedCountsJson AggregatedCounts,
    IReadOnlyList<CloudDataMigrationTablePartitionJson> TablePartitions,
    DataConnectionIdentity? Identity = null)
{
    /// <summary>
    /// The identity is passed through unchanged and stays null when omitted.
    /// </summary>
    public static CloudDataMigrationJsonResult From(CloudDataMigrationState state, DataConnectionIdentity? identity = null)
    {
        var counts = state.AggregatedCounts;
        var aggregate = new CloudDataMigrationAggregatedCountsJson(
            counts.TotalPartitions,
            counts.PendingPartitions,
            counts.ExtractingPartitions,
            counts.LoadingPartitions,
            counts.LoadedPartitions,
            counts.FailedPartitions,
            counts.HasFailures);

        // ToList runs the projection once, so the result holds a fixed list rather than a lazy
        // query that would be re-run on each enumeration.
        var tablePartitions = state.TablePartitions
            .Select(t => new CloudDataMigrationTablePartitionJson(
                t.TableName,
                t.HasBeenPreprocessed,
                t.TotalPartitions,
                t.PartitionsInExtraction,
                t.PartitionsInLoading,
                t.LoadedPartitions,
                t.FailedPartitions))
            .ToList();

        return new CloudDataMigrationJsonResult(
            state.WorkflowName,
            state.IsFinished,
            state.WorkflowStatus.ToString(),
            state.Timestamp,
            state.TotalTables,
            state.PreprocessedTables,
            state.AllTablesPreprocessed,
            aggregate,
            tablePartitions,
            identity);
    }
}

/// <summary>
/// Mirrors the state's aggregated counts field by field.
/// </summary>
public sealed record CloudDataMigrationAggregatedCountsJson(
    int TotalPartitions,
    int PendingPartitions,
    int ExtractingPartitions,
    int LoadingPartitions,
    int LoadedPartitions,
    int FailedPartitions,
    bool HasFailures);

/// <summary>
/// Mirrors one table's partition progress.
/// </summary>
public sealed record CloudDataMigrationTablePartitionJson(
    string TableName,
    bool HasBeenPreprocessed,
    int TotalPartitions,
    int PartitionsInExtraction,
    int PartitionsInLoading,
    int LoadedPartitions,
    int FailedPartitions);
