using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Provides cloud data validation operations for migrations.
/// While the top-level coordination occurs on the client side, this interface handles the Snowflake 
/// interactions of the cloud data validation workflows.
/// Unlike ICloudDataMigrationOperations, which orchestrates migrations from snow-convert-ai,
/// these validation operations are fully coordinated within Snowflake. This enables
/// cross-database validation scenarios (source and target in the same or different databases)
/// without requiring data movement between environments.
/// </summary>
public interface ICloudDataValidationOperations : ICloudOperations
{
    /// <summary>
    /// Creates a new cloud data validation workflow with the specified configuration.
    /// </summary>
    /// <param name="workflowName">Unique name for the workflow.</param>
    /// <param name="workflowConfiguration">Workflow configuration containing tables and settings.</param>
    Task CreateWorkflow(string workflowName, CloudDataValidationConfigDto workflowConfiguration, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates a revalidation workflow for a parent validation that ended invalid
    /// and has at least one failed table eligible for retry.
    /// </summary>
    /// <param name="parentWorkflowName">The name of the parent validation workflow.</param>
    /// <param name="revalidationWorkflowName">Optional custom name for the revalidation workflow. If null, auto-generates a name.</param>
    /// <param name="recheckSchema">If true, re-check schema before revalidation.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>
    /// <c>Result.Ok(RevalidationWorkflowResult)</c> containing the new workflow name on a successful
    /// insert into <c>WORKFLOW_EXECUTION_TABLE</c>, or <c>Result.Error(message)</c> on
    /// misconfiguration, permission failure, or persistence error. Transport / timeout / cancellation exceptions
    /// still propagate as exceptions.
    /// </returns>
    Task<Result<RevalidationWorkflowResult>> CreateRevalidationWorkflowAsync(
        string parentWorkflowName,
        string revalidationWorkflowName = null,
        bool recheckSchema = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Resolves the affinity value associated with a workflow by name. The affinity
    /// identifies the originating service (e.g. <c>validationservice</c>) and is
    /// required to build a SnowWatch URL.
    /// </summary>
    /// <param name="workflowName">Name of the workflow whose affinity should be retrieved.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>
    /// <c>Result.Ok(affinity)</c> when the workflow exists and has a non-null affinity;
    /// <c>Result.Ok(null)</c> when the workflow exists but has no affinity recorded;
    /// <c>Result.Error(message)</c> when the workflow name is not present in
    /// <c>NDS_MIGRATION_CONTROL_DB.MAIN.WORKFLOW_EXECUTION_TABLE</c>.
    /// </returns>
    Task<Result<string>> GetWorkflowAffinityByNameAsync(string workflowName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves the current state of a validation workflow, including per-table progress.
    /// </summary>
    /// <param name="workflowId">ID of the workflow to retrieve.</param>
    /// <param name="workflowName">Name of the workflow.</param>
    /// <returns>Workflow summary containing status and table-level details.</returns>
    Task<DataValidationWorkflow> GetWorkflowStateAsync(long workflowId, string workflowName);

    /// <summary>
    /// Lightweight progress snapshot for a workflow: one row per table. Backed by
    /// <c>NDS_MIGRATION_CONTROL_DB.PRESENTATION.WORKFLOW_TABLE_PROGRESS_VIEW</c>.
    /// </summary>
    Task<IReadOnlyList<TableValidationProgress>> GetTableValidationProgressAsync(long workflowId);

    /// <summary>
    /// Waits until the data validation egress progress view and its dependent validation
    /// status views are available in Snowflake.
    /// </summary>
    /// <param name="cancellationToken">Wait cancellation token.</param>
    Task WaitForProgressViewToBeReady(CancellationToken? cancellationToken = null);

    /// <summary>
    /// Returns the schema-check egress rows for a workflow, ordered so object/type/MISSING
    /// findings come first and column-level rows after. Backed by
    /// <c>GET_SCHEMA_VALIDATION_RESULTS(&lt;workflow_id&gt;)</c>.
    /// </summary>
    Task<IReadOnlyList<SchemaValidationResultRow>> GetSchemaValidationResultsAsync(long workflowId);

    /// <summary>
    /// Returns the per-table checksum diff buckets for a workflow. Backed by
    /// <c>GET_METRICS_VALIDATION_RESULTS(&lt;workflow_id&gt;)</c>.
    /// </summary>
    Task<IReadOnlyList<MetricsValidationResultRow>> GetMetricsValidationResultsAsync(long workflowId);

    /// <summary>
    /// Returns per-table row-validation status, mismatch counts, and sample keys.
    /// Backed by <c>GET_ROW_VALIDATION_SUMMARY(&lt;workflow_id&gt;)</c>.
    /// </summary>
    Task<IReadOnlyList<RowValidationSummaryRow>> GetRowValidationSummaryAsync(long workflowId);

    /// <summary>
    /// Streams full row-validation expansion rows. Backed by
    /// <c>GET_ROW_VALIDATION_RESULTS_FULL_(&lt;workflow_id&gt;)</c>. Cursor-paginated,
    /// ordered by table → validated_rows_group → rn_one → rn_two.
    /// </summary>
    IAsyncEnumerable<RowValidationResultRow> StreamRowValidationResultsAsync(
        long workflowId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Streams per-cell audit rows. Backed by
    /// <c>SYNC_UTILS.GET_CELL_VALIDATION_RESULTS_BATCH(...)</c>. Cursor-paginated;
    /// capped per table by <c>maxCellMismatchRows</c>.
    /// </summary>
    IAsyncEnumerable<CellValidationResultRow> StreamCellValidationResultsAsync(
        long workflowId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the terminal pipeline-error rows recorded for a validation workflow.
    /// <c>DATA_VALIDATION_ENGINE_LOGS</c> is the sole source — the service writes the
    /// matching lifecycle summary row for every failed table into the same log.
    /// </summary>
    Task<IReadOnlyList<DataValidationErrorRow>> GetDataValidationErrorsAsync(long workflowId);
}
