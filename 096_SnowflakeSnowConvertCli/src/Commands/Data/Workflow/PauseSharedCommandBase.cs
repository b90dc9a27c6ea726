/*
 * Defines the pause and resume halves of the workflow lifecycle commands. They differ only in
 * their action labels, their failure error code and which ICloudOperations method they call.
 * Settings and the remaining command flow come from WorkflowLifecycleCommandBase over
 * WorkflowLifecycleSettings, and the data-migration and data-validation commands derive from these
 * two.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Shared base for pause workflow commands.
/// </summary>
public abstract class PauseWorkflowCommandBase(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : WorkflowLifecycleCommandBase<WorkflowLifecycleSettings>(dependencies, databaseOperationsFactory)
{
    /// <summary>
    /// Present- and past-tense forms are both supplied for the lifecycle base to use.
    /// </summary>
    protected override string ActionLabel => "pause";

    protected override string ActionLabelPastTense => "paused";

    /// <summary>
    /// Differs from the resume code DMG0026, so a failure identifies which action failed.
    /// </summary>
    protected override string FailedErrorCode => "DMG0025";

    /// <summary>
    /// Passes the workflow name and token straight through and returns the MaybeError&lt;string&gt;
    /// unchanged to the base class.
    /// </summary>
    protected override Task<MaybeError<string>> ExecuteOperationAsync(ICloudOperations operations, string workflowName, CancellationToken cancellationToken)
        => operations.PauseWorkflowAsync(workflowName, cancellationToken);
}

/// <summary>
/// Shared base for resume workflow commands.
/// </summary>
public abstract class ResumeWorkflowCommandBase(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : WorkflowLifecycleCommandBase<WorkflowLifecycleSettings>(dependencies, databaseOperationsFactory)
{
    protected override string ActionLabel => "resume";

    protected override string ActionLabelPastTense => "resumed";

    /// <summary>
    /// Differs from the pause code DMG0025.
    /// </summary>
    protected override string FailedErrorCode => "DMG0026";

    /// <summary>
    /// Same pass-through shape as pause, calling ResumeWorkflowAsync instead.
    /// </summary>
    protected override Task<MaybeError<string>> ExecuteOperationAsync(ICloudOperations operations, string workflowName, CancellationToken cancellationToken)
        => operations.ResumeWorkflowAsync(workflowName, cancellationToken);
}
