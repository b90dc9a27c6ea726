using System.Threading;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Shared implementation for raw data workflow cancel commands.
/// </summary>
/// <remarks>
/// <b>Non-Responsibilities:</b>
/// - Does NOT cancel migration/validation jobs/tasks - workflows can have multiple active tasks
/// - Does NOT wait for workflow to be cancelled
/// - Does NOT validate that the workflow is still in a cancellable state
/// </remarks>
public abstract class CancelWorkflowCommandBase
    : WorkflowLifecycleCommandBase<WorkflowCancelSettings>
{
    protected CancelWorkflowCommandBase(
        CommandDependencies dependencies,
        IDatabaseOperationsFactory databaseOperationsFactory)
        : base(dependencies, databaseOperationsFactory) { }

    protected override string ActionLabel => "cancel";
    protected override string ActionLabelPastTense => "cancelled";
    protected override string FailedErrorCode => ScErrors.DataMigration.WorkflowCancelFailed;

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WorkflowCancelSettings settings,
        CancellationToken cancellationToken)
    {
        // The question is skipped with --yes or under --json; otherwise a declined prompt ends
        // with success and does nothing.
        if (!settings.Yes && !JsonEnvelope.IsActive &&
            !Console.ConfirmRequired(
                $"Are you sure you want to cancel workflow '{settings.WorkflowName}'?"))
        {
            // Declining is not an error, so the command returns success rather than a failure
            // code.
            Console.MarkupLine("[grey]Cancelled.[/]");
            return Result.Success();
        }

        return await base.ExecuteCommandAsync(context, settings, cancellationToken);
    }

    /// <summary>
    /// The workflow is only asked to cancel; the call returns without waiting for it to stop or
    /// checking its state.
    /// </summary>
    protected override Task<MaybeError<string>> ExecuteOperationAsync(
        ICloudOperations operations,
        string workflowName,
        CancellationToken cancellationToken)
        => operations.CancelWorkflowAsync(workflowName, cancellationToken);
}
