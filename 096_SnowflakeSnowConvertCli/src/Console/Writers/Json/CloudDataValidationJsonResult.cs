using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Public JSON-serialized DTO for a completed Cloud Data Validation run. Designed for CI/CD consumption.
/// </summary>
/// <param name="WorkflowName">Workflow resource name.</param>
/// <param name="IsFinished">True when the workflow reached a terminal state.</param>
/// <param name="WorkflowStatus">Human-readable workflow status (e.g. "Running", "Finished", or a custom catastrophic error).</param>
/// <param name="Timestamp">UTC timestamp of the last state update.</param>
/// <param name="TotalTables">Total number of tables in the scope.</param>
/// <param name="ValidatedTables">Number of tables whose validation completed (success or failure).</param>
/// <param name="FailedTables">Number of tables that failed validation.</param>
/// <param name="TableStates">Per-table status (includes per-table validation details).</param>
/// <param name="Identity">Optional effective data-connection identity for the run.</param>
public sealed record CloudDataValidationJsonResult(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] string WorkflowName,
    bool IsFinished,
    string WorkflowStatus,
    DateTime Timestamp,
    int TotalTables,
    int ValidatedTables,
    int FailedTables,
    IReadOnlyList<CloudDataValidationTableJson> TableStates,
    DataConnectionIdentity? Identity = null)
{
    /// <summary>
    /// Flattens the orchestrator state into a stable, serializable DTO. The identity is passed in
    /// separately because the state carries none; omitting it leaves Identity null in the output.
    /// </summary>
    public static CloudDataValidationJsonResult From(
        CloudDataValidationState state,
        DataConnectionIdentity? identity = null)
    {
        // Materialized with ToList so the record holds a fixed snapshot rather than a lazy query
        // over the live state's table list, which could change between publishes.
        var tableStates = state.TableStates
            .Select(t => new CloudDataValidationTableJson(
                t.TableName,
                t.SchemaValidated,
                t.MetricsValidated,
                t.RowsValidated,
                t.Status.ToString(),
                t.ErrorMessage))
            .ToList();

        // Enum statuses are emitted as their names via ToString, so renaming an enum member
        // changes the JSON contract seen by pipelines.
        return new CloudDataValidationJsonResult(
            state.WorkflowName,
            state.IsFinished,
            state.WorkflowStatus.ToString(),
            state.Timestamp,
            state.TotalTables,
            state.ValidatedTables,
            state.FailedTables,
            tableStates,
            identity);
    }
}

/// <summary>
/// Per-table result inside a <see cref="CloudDataValidationJsonResult"/>.
/// </summary>
/// <param name="TableName">Fully qualified table name (<c>schema.table</c>).</param>
/// <param name="SchemaValidated">Null when schema validation was not run; true/false when executed.</param>
/// <param name="MetricsValidated">Null when metrics aggregation was not run (e.g. schema failure cascade); true/false when executed.</param>
/// <param name="RowsValidated">Null when row validation has not completed or was not executed; true/false otherwise.</param>
/// <param name="Status">Model status: Pending, Validating, Partial, Success, Failure.</param>
/// <param name="ErrorMessage">Error description if the table failed validation. Null otherwise.</param>
public sealed record CloudDataValidationTableJson(
    string TableName,
    bool? SchemaValidated,
    bool? MetricsValidated,
    bool? RowsValidated,
    string Status,
    string? ErrorMessage);
