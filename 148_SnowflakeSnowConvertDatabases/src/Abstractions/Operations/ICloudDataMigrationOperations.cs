using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Provides cloud data migration operations where snow-convert-ai orchestrates the migration.
/// Used when the data conversion field in SCAI is set to Test/Prod (cloud orchestration).
/// This is the most complete cloud implementation: it drives discovery, submits the
/// workflow, monitors it to a terminal state, reconciles errors, and exposes progress.
/// </summary>
public interface ICloudDataMigrationOperations : ICloudOperations
{
    /// <summary>
    /// Creates a new cloud data migration workflow with the specified configuration.
    /// </summary>
    /// <param name="workflowName">Unique name for the workflow.</param>
    /// <param name="sourcePlatformId">Source platform identifier.</param>
    /// <param name="workflowConfiguration">Workflow configuration containing tables and settings.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task CreateWorkflow(
        string workflowName,
        string sourcePlatformId,
        CloudDataMigrationConfigDto workflowConfiguration,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves the current state of a data migration workflow.
    /// </summary>
    /// <param name="workflowId">ID of the workflow to retrieve.</param>
    /// <param name="workflowName">Name of the workflow.</param>
    /// <returns>Workflow summary containing status and table statuses.</returns>
    Task<DataMigrationWorkflow> GetWorkflowStateAsync(long workflowId, string workflowName);

    /// <summary>
    /// Retrieves per-table progress for a migration workflow from the
    /// <c>GET_TABLE_PARTITION_PROGRESS</c> egress view
    /// (FLOCON_CLOUD_INSPECTION_PROGRESS_EGRESS_DB.PRESENTATION.GET_TABLE_PARTITION_PROGRESS).
    /// This query already aggregates the cloud workflow and log tables, so callers must
    /// not query the source tables directly.
    /// </summary>
    /// <param name="workflowId">ID of the workflow to retrieve progress for.</param>
    /// <returns>One aggregated progress entry per table in the workflow.</returns>
    Task<List<TablePartitionProgress>> GetTablePartitionProgressAsync(long workflowId);

    /// <summary>
    /// Waits for the cloud progress egress view to be available in Snowflake.
    /// The view may not exist immediately after orchestrator deployment.
    /// This method polls until the view is ready, up to a configured timeout.
    /// </summary>
    Task WaitForProgressViewToBeReady(CancellationToken? cancellationToken = null);

    /// <summary>
    /// Retrieves the per-table migration errors recorded for a workflow from the
    /// <c>GET_DATA_MIGRATION_ERRORS</c> egress view. The view already filters to the
    /// latest run per <c>(workflow_id, full_table_name)</c>, so each row is the current
    /// terminal <c>success</c> / <c>failure</c> verdict for one table.
    /// </summary>
    /// <param name="workflowId">ID of the workflow to retrieve errors for.</param>
    Task<List<DataMigrationErrorRow>> GetDataMigrationErrorsAsync(long workflowId);

    /// <summary>
    /// Retrieves per-table progress merged with the per-table failure rows recorded
    /// for a workflow. Powers the <c>data-pipeline export</c> errors file, which
    /// reconciles errors from two sources — the error view plus
    /// <c>DATA_PIPELINE_ENGINE_LOGS</c> for any failed table that doesn't have one.
    /// </summary>
    /// <param name="workflowId">ID of the workflow to retrieve the merged projection for.</param>
    Task<List<TableProgressWithExampleErrorRow>> GetTableProgressWithExampleErrorsAsync(long workflowId);
}
