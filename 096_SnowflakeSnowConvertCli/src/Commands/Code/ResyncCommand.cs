/*
 * Resyncs the project's code units through ICodeSyncService while a spinner runs, returns the
 * service's error as a failure, and otherwise passes the resync data to the result writer. The
 * overridden properties allow offline use, turn on code-unit tracking and skip Snowflake
 * connection resolution.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry.Models;
using Snowflake.SnowConvert.Jobs.Services.CodeSync;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Re-sync command that resyncs the code units of the project and writes the results.
/// </summary>
[ExcludeFromCodeCoverage]
public class ResyncCommand : SimpleCommandBase<EmptySettings>
{
    private readonly ICodeSyncService _codeSyncService;
    private readonly ISimpleResultWriter<ResyncResult> _resyncResultWriter;

    public ResyncCommand(
        CommandDependencies dependencies,
        ICodeSyncService codeSyncService,
        ISimpleResultWriter<ResyncResult> resyncResultWriter)
        : base(dependencies)
    {
        _codeSyncService = codeSyncService;
        _resyncResultWriter = resyncResultWriter;
    }

    protected override string CommandName => "Resync";
    protected override bool SupportsOfflineMode => true;
    protected override bool TracksCodeUnits => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        EmptySettings settings,
        CancellationToken cancellationToken)
    {
        // The synchronous resync runs when the spinner invokes the lambda; Task.FromResult only
        // adapts its result to the async signature.
        var resyncResult = await Console.RunWithSpinnerAsync(
            "Resyncing code units...",
            () => Task.FromResult(_codeSyncService.ResyncCodeUnits(ProjectRoot)));

        // The writer is reached only on success, so it never receives data from a failed resync.
        if (!resyncResult.Ok)
        {
            return Result.Failure(resyncResult.Error);
        }

        _resyncResultWriter.WriteResults(resyncResult.Data);

        return Result.Success();
    }
}
