/*
 * Runs a workflow lifecycle command from start to finish. For human output it prints a header and
 * a connection table. It then builds cloud operations from the resolved Snowflake credentials,
 * runs the subclass's operation behind a spinner, and returns either a failure result or success.
 * Subclasses supply the labels, the error code, the metadata schema, the operation and the
 * selector that turns target operations into cloud operations. Whether the JSON envelope is active
 * decides if the outcome goes to the envelope or to the console.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Base for the workflow lifecycle commands (cancel, resume): resolve credentials,
/// connect, run a simple state-transition operation behind a spinner, and report the outcome.
/// Concrete commands supply only the action-specific pieces via the protected members.
/// </summary>
public abstract class WorkflowLifecycleCommandBase<TSettings>
    : SnowflakeSimpleCommandBase<TSettings>
    where TSettings : WorkflowLifecycleSettings
{
    /// <summary>
    /// Used in the header and the error log; it must be non-empty because the header capitalizes
    /// its first character, so "cancel" becomes "Cancel Workflow".
    /// </summary>
    protected abstract string ActionLabel { get; }
    /// <summary>
    /// Shown as the new status in the spinner text, the success message and the JSON result.
    /// </summary>
    protected abstract string ActionLabelPastTense { get; }
    protected abstract string FailedErrorCode { get; }
    protected abstract string MetadataSchema { get; }
    /// <summary>
    /// A non-OK result becomes a FailedErrorCode failure that carries the workflow name and the
    /// error text.
    /// </summary>
    protected abstract Task<MaybeError<string>> ExecuteOperationAsync(
        ICloudOperations operations,
        string workflowName,
        CancellationToken cancellationToken);
    protected abstract Func<ITargetDatabaseOperations, ICloudOperations> CloudOperationsSelector { get; }

    protected WorkflowLifecycleCommandBase(
        CommandDependencies dependencies,
        IDatabaseOperationsFactory databaseOperationsFactory)
        : base(dependencies)
    {
        _databaseOperationsFactory = databaseOperationsFactory;
    }

    private readonly IDatabaseOperationsFactory _databaseOperationsFactory;

    protected override bool RequiresProject => false;

    protected override object GetTelemetryPayloadForStartedEvent(TSettings settings)
    {
        return new
        {
            WorkflowName = settings.WorkflowName
        };
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        TSettings settings,
        CancellationToken cancellationToken)
    {
        // Resolved before the output-mode branch because the JSON result also carries this
        // identity.
        var identity = ResolvedDataIdentity(MetadataSchema);
        if (!JsonEnvelope.IsActive)
        {
            Console.CliHeader($"{char.ToUpperInvariant(ActionLabel[0])}{ActionLabel[1..]} Workflow");
            Snowflake.SnowConvert.Cli.Console.Writers.DataIdentitySection.WriteConfigTable(Console, identity);
            Console.Spacing();
        }

        var operations = await InitializeOperationsAsync(cancellationToken);

        var result = await Console.RunWithSpinnerAsync(
            $"Changing workflow '{settings.WorkflowName}' status to {ActionLabelPastTense}...",
            () => ExecuteOperationAsync(operations, settings.WorkflowName, cancellationToken));

        if (!result.Ok)
        {
            Logger.LogError("Failed to {Action} workflow '{WorkflowName}': {Error}",
                ActionLabel, settings.WorkflowName, result.Error);
            // Falls back to "Unknown error" when the operation fails without error text.
            return Result.Failure(
                FailedErrorCode,
                ("workflowName", settings.WorkflowName),
                ("message", result.Error ?? "Unknown error"));
        }

        // In JSON mode the result object takes the place of the console success line.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                name = settings.WorkflowName,
                status = ActionLabelPastTense,
                snowflakeConnection = identity
            });
        }
        else
        {
            Console.Success($"Workflow '{settings.WorkflowName}' {ActionLabelPastTense} successfully.");
            Console.Spacing();
        }
        return Result.Success();
    }

    private async Task<ICloudOperations> InitializeOperationsAsync(CancellationToken cancellationToken)
    {
        var connectionString = await GetResolvedConnectionStringAsync();
        var targetOperations = _databaseOperationsFactory.CreateTargetOperations(connectionString, cancellationToken);
        return CloudOperationsSelector(targetOperations);
    }

    private Task<string> GetResolvedConnectionStringAsync()
    {
        // Throws rather than connecting without credentials; the connection-string task is
        // returned as is, without awaiting it here.
        var credentials = ResolvedSnowflakeCredentials
                          ?? throw new InvalidOperationException("Snowflake credentials were not resolved.");
        return credentials.ToConnectionString();
    }
}
