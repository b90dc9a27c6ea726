/*
 * Holds a JSON-serializable snapshot of one cloud data-validation workflow: its identity and
 * status, table counters, per-table progress and the result rows. HasErrors and IsSkipped are
 * computed from the counters and status on each read and are not written to JSON. Clone builds an
 * independent copy so the snapshot can be changed without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

/// <summary>
/// Serializable state of a cloud data-validation workflow.
/// Contains workflow metadata, per-table progress, and validation result rows.
/// </summary>
[Serializable]
public class CloudDataValidationState : ICloneable<CloudDataValidationState>
{
    /// <summary>
    /// Defaults to the UTC time the object is created; deserialization replaces it when the JSON
    /// has a "timestamp" value.
    /// </summary>
    [JsonProperty("timestamp")]
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    [JsonProperty("workflowName")]
    public string? WorkflowName { get; set; }

    [JsonProperty("workflowId")]
    public long? WorkflowId { get; set; }

    [JsonProperty("isFinished")]
    public bool IsFinished { get; set; }

    [JsonProperty("workflowStatus")]
    public DataValidationWorkflow.WorkflowStatus WorkflowStatus { get; set; }

    [JsonProperty("totalTables")]
    public int TotalTables { get; set; }

    [JsonProperty("validatedTables")]
    public int ValidatedTables { get; set; }

    [JsonProperty("failedTables")]
    public int FailedTables { get; set; }

    [JsonProperty("tableStates")]
    public List<TableValidationState> TableStates { get; set; } = [];

    [JsonProperty("schemaValidationResults")]
    public IReadOnlyList<SchemaValidationResultRow> SchemaValidationResults { get; set; } = [];

    [JsonProperty("metricsValidationResults")]
    public IReadOnlyList<MetricsValidationResultRow> MetricsValidationResults { get; set; } = [];

    [JsonProperty("rowValidationSummary")]
    public IReadOnlyList<RowValidationSummaryRow> RowValidationSummary { get; set; } = [];

    [JsonProperty("dataValidationErrors")]
    public IReadOnlyList<DataValidationErrorRow> DataValidationErrors { get; set; } = [];

    /// <summary>
    /// True when any table failed, or when a finished run accounts for fewer tables than its total;
    /// e.g. finished, 10 total, 7 validated, 0 failed gives 7 &lt; 10, so true. A total of zero
    /// never triggers the second case.
    /// </summary>
    [JsonIgnore]
    public bool HasErrors => FailedTables > 0
        || (IsFinished && TotalTables > 0 && ValidatedTables + FailedTables < TotalTables);

    /// <summary>
    /// Needs both a Skipped status and no tables; a Skipped workflow that reports 3 tables does not
    /// count as skipped.
    /// </summary>
    [JsonIgnore]
    public bool IsSkipped => WorkflowStatus == DataValidationWorkflow.WorkflowStatus.Skipped
        && TotalTables == 0;

    /// <summary>
    /// Rebuilds each TableValidationState field by field, and re-creates each result list from the
    /// same row elements, so adding or removing rows on the copy leaves the original lists
    /// unchanged.
    /// </summary>
    public CloudDataValidationState Clone()
    {
        return new CloudDataValidationState
        {
            Timestamp = Timestamp,
            WorkflowName = WorkflowName,
            WorkflowId = WorkflowId,
            IsFinished = IsFinished,
            WorkflowStatus = WorkflowStatus,
            TotalTables = TotalTables,
            ValidatedTables = ValidatedTables,
            FailedTables = FailedTables,
            TableStates = TableStates.Select(t => new TableValidationState
            {
                TableName = t.TableName,
                SchemaValidated = t.SchemaValidated,
                MetricsValidated = t.MetricsValidated,
                RowsValidated = t.RowsValidated,
                Status = t.Status,
                ErrorMessage = t.ErrorMessage,
            }).ToList(),
            SchemaValidationResults = [.. SchemaValidationResults],
            MetricsValidationResults = [.. MetricsValidationResults],
            RowValidationSummary = [.. RowValidationSummary],
            DataValidationErrors = [.. DataValidationErrors],
        };
    }
}
