/*
 * Status command for the orchestrator's SPCS service. The base status command drives the flow, and
 * this class supplies the title, the command and telemetry names, the failure error code and the
 * update hint, plus three hooks. Fetching the status reads the service status and then retargets
 * it to a dev build. Normalizing clears the version drift for dev images. Fetching the logs reads
 * the requested number of lines from the service.
 */
using Snowflake.SnowConvert.Cli.Commands.SnowflakeService;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;

public sealed class DataOrchestratorStatusCommand : ServiceStatusCommandBase
{
    private readonly IOrchestratorSnowflakeService _orchestratorService;
    private readonly DevChannelSpcsSetupHelper _devChannelSpcsSetupHelper;

    public DataOrchestratorStatusCommand(
        CommandDependencies dependencies,
        IOrchestratorSnowflakeService orchestratorService,
        SpcsServiceStatusWriter statusWriter,
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper) : base(dependencies, statusWriter)
    {
        _orchestratorService = orchestratorService;
        _devChannelSpcsSetupHelper = devChannelSpcsSetupHelper;
    }

    protected override string ServiceTitle => "Data Migration Orchestrator";
    protected override string CommandName => "OrchestratorStatus";
    protected override string TelemetryServiceKind => "Orchestrator";
    protected override string StatusFailedErrorCode => "DMG0033";
    protected override string UpdateCommandHint => "scai data orchestrator update";

    /// <summary>
    /// Gets the SPCS status with the resolved credentials and passes it through the dev-channel
    /// helper before returning it.
    /// </summary>
    protected override async Task<SpcsServiceStatus> FetchStatusAsync(CancellationToken cancellationToken)
    {
        var status = await _orchestratorService.GetStatusAsync(ResolvedSnowflakeCredentials, cancellationToken);

        return await _devChannelSpcsSetupHelper.TargetDevBuildAsync(status, cancellationToken);
    }

    /// <summary>
    /// Clears the version drift for dev images, so a dev build is not shown as out of date.
    /// </summary>
    protected override SpcsServiceStatus NormalizeStatus(SpcsServiceStatus status)
    {
        return _devChannelSpcsSetupHelper.ClearVersionDriftForDevImages(status);
    }

    /// <summary>
    /// Returns the last lines of the service log, with the count given by the caller.
    /// </summary>
    protected override Task<SpcsOperationResult> FetchLogsAsync(int lines, CancellationToken cancellationToken)
    {
        return _orchestratorService.GetLogsAsync(ResolvedSnowflakeCredentials, lines, cancellationToken);
    }
}
