/*
 * Fills in the Data Exchange Worker details for a shared service-status command: display title,
 * telemetry kind, failure code, update hint, and the status, log and normalization hooks it
 * overrides. The worker status is passed through the dev-channel helper when it is fetched, and
 * again whenever a status is normalized.
 */
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.SnowflakeService;
using Snowflake.SnowConvert.Cli;
using Snowflake.SnowConvert.Cli.Console.Writers;
using System.Threading;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

public sealed class DataWorkerStatusCommand : ServiceStatusCommandBase
{
    private readonly IWorkerSnowflakeService _workerService;
    private readonly DevChannelSpcsSetupHelper _devChannelSpcsSetupHelper;

    public DataWorkerStatusCommand(
        CommandDependencies dependencies,
        IWorkerSnowflakeService workerService,
        SpcsServiceStatusWriter statusWriter,
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper)
        : base(dependencies, statusWriter)
    {
        _workerService = workerService;
        _devChannelSpcsSetupHelper = devChannelSpcsSetupHelper;
    }

    /// <summary>
    /// The title, command name, telemetry kind "DEW", failure code and update hint are fixed
    /// strings that the base class reads through these overrides.
    /// </summary>
    protected override string ServiceTitle => "Data Exchange Worker";
    protected override string CommandName => "WorkerStatus";
    protected override string TelemetryServiceKind => "DEW";
    protected override string StatusFailedErrorCode => "DMG0032";
    protected override string UpdateCommandHint => "scai data worker update";

    protected override async Task<SpcsServiceStatus> FetchStatusAsync(CancellationToken cancellationToken)
    {
        // The service name is passed as null, so status is requested without naming a specific
        // worker service.
        var status = await _workerService.GetStatusAsync(ResolvedSnowflakeCredentials, serviceName: null, cancellationToken: cancellationToken);
        // The returned status is whatever the dev-channel helper produces from the raw status, not
        // the raw status itself.
        return await _devChannelSpcsSetupHelper.TargetDevBuildAsync(status, cancellationToken);
    }

    /// <summary>
    /// The requested line count goes straight to the worker service, along with the same null
    /// service name used for status.
    /// </summary>
    protected override Task<SnowConvert.Databases.Snowflake.Models.SpcsOperationResult> FetchLogsAsync(
        int lines, CancellationToken cancellationToken) =>
        _workerService.GetLogsAsync(ResolvedSnowflakeCredentials, serviceName: null, cancellationToken: cancellationToken, lines: lines);

    /// <summary>
    /// Normalization only delegates to the helper, which clears version-drift information for dev
    /// images.
    /// </summary>
    protected override SpcsServiceStatus NormalizeStatus(SpcsServiceStatus status) =>
        _devChannelSpcsSetupHelper.ClearVersionDriftForDevImages(status);
}
