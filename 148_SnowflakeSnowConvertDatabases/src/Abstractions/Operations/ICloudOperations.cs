using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Shared cloud operations. Migration and Validation are separate concerns:
/// migration may talk to SnowWatch and Snowflake; validation talks to Snowflake only
/// and (for validation) requires the workflow-control-panel pause/resume/cancel surface documented below.
/// </summary>
public interface ICloudOperations : IOperationsContext
{
    /// <summary>
    /// Blocks until the workflows table is provisioned in Snowflake.
    /// Returns instantly when already provisioned.
    /// </summary>
    Task WaitForWorkflowTableToBeReady(CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if both DATA_VALIDATION_WORKFLOWS and DATA_MIGRATION_WORKFLOWS tables exist.
    /// Returns true when ready, false when not yet provisioned.
    /// Throws on unexpected non-"not found" errors.
    /// </summary>
    Task<Result<bool>> IsWorkflowTableReadyAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts unfinished (non-terminal) validations whose affinity equals
    /// <c>"validationservice-" &lt; userId &gt;"</c> (the affinity Snowwatch writes per peer),
    /// or <c>Result.Error</c> on failure.
    /// </summary>
    Task<Result<int>> CountUnfinishedWorkflowsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Lists recent workflows (migration and/or validation) as compact rows.
    /// </summary>
    /// <param name="statusFilter">Optional TO_CHAR(DATA_STATUS) OR TO_CHAR(OVERALL_STATUS), case-insensitive.</param>
    /// <param name="limit">Max rows.</param>
    /// <param name="affinityFilter">Optional affinity (or peer id) to scope the listing; applies to validation rows only
    /// (migration rows have no affinity concept and appear unscoped).</param>
    Task<List<WorkflowListItem>> ListWorkflowsAsync(string statusFilter = null, int limit = 20, string affinityFilter = null);

#nullable enable
    /// <summary>
    /// Resolves a workflow name to its id by querying WORKFLOW_EXECUTION_TABLE.
    /// Matches <c>WORKFLOW_NAME = name || '-validation' || suffix</c> where suffix is
    /// empty (initial pass) or <c>-revalidation</c> / <c>-revalidation-N</c> (N&gt;=2). Returns the
    /// row with the highest suffix index so repeated revalidations resolve to the latest attempt.
    /// Returns null when no row matches yet.
    /// </summary>
    Task<long?> ResolveWorkflowIdAsync(string workflowName);

    /// <summary>
    /// Resolves the value of the AFFINITY column for the workflow with the given name,
    /// returning null if the workflow is not found.
    /// </summary>
    Task<string?> GetWorkflowAffinityAsync(string workflowName);
#nullable disable

    /// <summary>
    /// Pauses the active rounds of a validation workflow by name. Resolves the most recent matching
    /// round server-side and delegates to the workflow-control-panel endpoint. Returns the workflow
    /// state string on success, or an error message.
    /// </summary>
    Task<MaybeError<string>> PauseWorkflowAsync(string workflowName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Resumes the paused rounds of a validation workflow by name. Error if the workflow is not paused.
    /// </summary>
    Task<MaybeError<string>> ResumeWorkflowAsync(string workflowName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Cancels (terminally) the active rounds of a validation workflow by name. Returns the resulting
    /// state string, or an error message.
    /// </summary>
    Task<MaybeError<string>> CancelWorkflowAsync(string workflowName, CancellationToken cancellationToken = default);
}
