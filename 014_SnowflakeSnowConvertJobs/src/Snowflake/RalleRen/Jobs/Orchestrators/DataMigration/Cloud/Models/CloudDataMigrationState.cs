/*
 * Records the progress of a cloud data migration workflow as a JSON snapshot: per-table partition
 * counters, one aggregated counter set and error rows. CloudDataMigrationState exposes its
 * top-level totalPartitions and processedPartitions keys as views onto AggregatedCounts rather
 * than separate fields. Flags for preprocessing percentage, completion and errors are computed on
 * each read and kept out of the JSON. Clone builds a copy with fresh table and counter objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;

[Serializable]
public class TablePartitionState
{
    [JsonProperty("tableName")]
    public string TableName { get; set; } = string.Empty;

    [JsonProperty("hasBeenPreprocessed")]
    public required bool HasBeenPreprocessed { get; set; }

    [JsonProperty("totalPartitions")]
    public int TotalPartitions { get; set; }

    [JsonProperty("partitionsInExtraction")]
    public int PartitionsInExtraction { get; set; }

    [JsonProperty("partitionsInLoading")]
    public int PartitionsInLoading { get; set; }

    [JsonProperty("loadedPartitions")]
    public int LoadedPartitions { get; set; }

    /// <summary>
    /// FailedPartitions is stored under the JSON key failedDuringExtraction, not failedPartitions.
    /// </summary>
    [JsonProperty("failedDuringExtraction")]
    public int FailedPartitions { get; set; }
}

[Serializable]
public class AggregatedPartitionCounts
{
    [JsonProperty("totalPartitions")]
    public int TotalPartitions { get; set; }

    [JsonProperty("pendingPartitions")]
    public int PendingPartitions { get; set; }

    [JsonProperty("extractingPartitions")]
    public int ExtractingPartitions { get; set; }

    [JsonProperty("loadingPartitions")]
    public int LoadingPartitions { get; set; }

    [JsonProperty("loadedPartitions")]
    public int LoadedPartitions { get; set; }

    [JsonProperty("failedPartitions")]
    public int FailedPartitions { get; set; }

    /// <summary>
    /// This is derived from FailedPartitions on each read, so it is never serialized.
    /// </summary>
    [JsonIgnore]
    public bool HasFailures => FailedPartitions > 0;
}

[Serializable]
public class CloudDataMigrationState : ICloneable<CloudDataMigrationState>
{
    [JsonProperty("timestamp")]
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    [JsonProperty("workflowName")]
    public string? WorkflowName { get; set; }

    [JsonProperty("workflowId")]
    public long? WorkflowId { get; set; }

    [JsonProperty("isFinished")]
    public bool IsFinished { get; set; }

    [JsonProperty("workflowStatus")]
    public DataMigrationWorkflow.WorkflowStatus WorkflowStatus { get; set; }

    [JsonProperty("totalTables")]
    public int TotalTables { get; set; }

    [JsonProperty("preprocessedTables")]
    public required int PreprocessedTables { get; set; }

    /// <summary>
    /// No own field backs this, so reading or writing it goes straight to
    /// AggregatedCounts.TotalPartitions.
    /// </summary>
    [JsonProperty("totalPartitions")]
    public int TotalPartitions
    {
        get => this.AggregatedCounts.TotalPartitions;
        set => this.AggregatedCounts.TotalPartitions = value;
    }

    /// <summary>
    /// Processed means loaded here: this reads and writes AggregatedCounts.LoadedPartitions.
    /// </summary>
    [JsonProperty("processedPartitions")]
    public int ProcessedPartitions
    {
        get => this.AggregatedCounts.LoadedPartitions;
        set => this.AggregatedCounts.LoadedPartitions = value;
    }

    [JsonIgnore]
    public double TablePreprocessingPercentage
    {
        get
        {
            // This avoids dividing by zero, which would give NaN or infinity; for example, 3 of 4
            // tables gives 75, and 0 total gives 0.
            if (this.TotalTables <= 0) return 0;
            return (double)this.PreprocessedTables / this.TotalTables * 100;
        }
    }

    [JsonIgnore]
    public bool AllTablesPreprocessed =>
        this.TotalTables > 0 && this.PreprocessedTables >= this.TotalTables;

    [JsonProperty("tablePartitions")]
    public List<TablePartitionState> TablePartitions { get; set; } = [];

    [JsonProperty("aggregatedCounts")]
    public AggregatedPartitionCounts AggregatedCounts { get; set; } = new();

    [JsonProperty("errorRows")]
    public List<DataMigrationErrorRow> ErrorRows { get; set; } = [];

    [JsonProperty("progressWithErrorRows")]
    public List<TableProgressWithExampleErrorRow> ProgressWithErrorRows { get; set; } = [];

    [JsonIgnore]
    public bool HasErrors =>
        this.AggregatedCounts.HasFailures
        || (this.IsFinished && this.TotalTables > 0 && !this.AllTablesPreprocessed);

    public CloudDataMigrationState Clone()
    {
        // Table and counter objects are rebuilt, so edits to the clone's partition state don't
        // reach this one. The two error lists are new lists over the same elements.
        // TotalPartitions and ProcessedPartitions come across through AggregatedCounts.
        return new CloudDataMigrationState
        {
            Timestamp = Timestamp,
            WorkflowName = WorkflowName,
            WorkflowId = WorkflowId,
            IsFinished = IsFinished,
            WorkflowStatus = WorkflowStatus,
            TotalTables = TotalTables,
            PreprocessedTables = PreprocessedTables,
            TablePartitions = TablePartitions.Select(t => new TablePartitionState
            {
                TableName = t.TableName,
                HasBeenPreprocessed = t.HasBeenPreprocessed,
                TotalPartitions = t.TotalPartitions,
                PartitionsInExtraction = t.PartitionsInExtraction,
                PartitionsInLoading = t.PartitionsInLoading,
                LoadedPartitions = t.LoadedPartitions,
                FailedPartitions = t.FailedPartitions,
            }).ToList(),
            AggregatedCounts = new AggregatedPartitionCounts
            {
                TotalPartitions = AggregatedCounts.TotalPartitions,
                PendingPartitions = AggregatedCounts.PendingPartitions,
                ExtractingPartitions = AggregatedCounts.ExtractingPartitions,
                LoadingPartitions = AggregatedCounts.LoadingPartitions,
                LoadedPartitions = AggregatedCounts.LoadedPartitions,
                FailedPartitions = AggregatedCounts.FailedPartitions,
            },
            ErrorRows = ErrorRows.ToList(),
            ProgressWithErrorRows = ProgressWithErrorRows.ToList(),
        };
    }
}
