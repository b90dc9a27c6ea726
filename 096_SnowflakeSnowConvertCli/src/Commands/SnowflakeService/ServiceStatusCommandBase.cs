/*
 * Reports a service's status, either once or repeatedly in watch mode, while subclasses supply the
 * actual status and log fetching. Every status read goes through FetchStatusAsync and then
 * NormalizeStatus. After a successful read, recent logs are fetched; a failed log fetch is only
 * logged at debug level and leaves the logs null or empty. Output goes to the JSON envelope when
 * it is active, and otherwise to SpcsServiceStatusWriter for the header, configuration and status
 * display. A failed status read returns a failure carrying the subclass's error code, and an
 * out-of-date deployment triggers an update-available warning.
 */
using System.ComponentModel;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.SnowflakeService;

/// <summary>
/// Common base for the services' <c>status</c> commands.
/// Subclasses provide the service-specific status and log retrieval; the header,
/// configuration output, live log polling, update warning and success/failure
/// rendering are shared here.
/// </summary>
public abstract class ServiceStatusCommandBase : SnowflakeSimpleCommandBase<ServiceStatusSettings>
{
    private readonly SpcsServiceStatusWriter statusWriter;
    /// <summary>
    /// Poll interval used when --poll-interval is not given.
    /// </summary>
    private const int DefaultPollIntervalSeconds = 5;
    /// <summary>
    /// Fallback message used when a failed status read carries no error message.
    /// </summary>
    private const string UnknownError = "Unknown error";

    /// <summary>Display title used in headers and error messages.</summary>
    protected abstract string ServiceTitle { get; }

    /// <summary>
    /// Kind value emitted as <c>service</c> in the started-event telemetry payload.
    /// </summary>
    protected abstract string TelemetryServiceKind { get; }

    /// <summary>
    /// Error code returned when the service status cannot be read.
    /// </summary>
    protected abstract string StatusFailedErrorCode { get; }

    /// <summary>
    /// Get service-specific status (Status + version pin + per-container health).
    /// </summary>
    protected abstract Task<SpcsServiceStatus> FetchStatusAsync(CancellationToken cancellationToken);

    /// <summary>Fetch the recent service log lines.</summary>
    protected abstract Task<SpcsOperationResult> FetchLogsAsync(int lines, CancellationToken cancellationToken);

    protected ServiceStatusCommandBase(CommandDependencies dependencies, SpcsServiceStatusWriter statusWriter) : base(dependencies)
    {
        this.statusWriter = statusWriter;
    }

    /// <summary>
    /// Hook for subclasses to normalize the fetched status.
    /// Default: return the status unchanged.
    /// </summary>
    protected virtual SpcsServiceStatus NormalizeStatus(SpcsServiceStatus status) => status;

    /// <summary>
    /// Optional hint appended to the update-available nudge; null for services
    /// without an update command.
    /// </summary>
    protected virtual string? UpdateCommandHint => null;

    protected override bool RequiresProject => false;

    /// <summary>
    /// log_lines records only whether the option was given, not the number of lines requested.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(ServiceStatusSettings settings) =>
        new { service = TelemetryServiceKind, watch = settings.Watch, log_lines = settings.LogLines.IsSet };

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, ServiceStatusSettings settings, CancellationToken cancellationToken)
    {
        // The console header is written only when the JSON envelope is inactive. The same check
        // guards every console write below.
        if (!JsonEnvelope.IsActive)
        {
            statusWriter.WriteHeader(ServiceTitle);
        }

        // The identity starts without an affinity; each path fills it in later from the
        // DeployedAffinity of the status it reads.
        var identity = DataConnectionIdentity.For(ResolvedSnowflakeConnectionId, null, SnowConvertMetadata.MigrationSchema);
        var logLines = SpcsServiceStatusWriter.ResolveLogLines(settings.LogLines);

        // Watch mode selects the polling loop. A null poll interval falls back to 5 seconds, and
        // ServiceStatusSettings.Validate rejects values below 1.
        return settings.Watch
            ? await WatchStatusAsync(logLines, settings.PollInterval ?? DefaultPollIntervalSeconds, cancellationToken, identity)
            : await FetchStatusOnceAsync(logLines, identity, cancellationToken);
    }

    private async Task<Result> FetchStatusOnceAsync(int logLines, DataConnectionIdentity identity, CancellationToken cancellationToken)
    {
        var serviceStatus = await ReadStatusAsync(cancellationToken);
        // The with-expression copies the identity with the deployed affinity. This happens before
        // the Ok check, so the configuration is written even when the status read failed.
        var resolvedIdentity = identity with { Affinity = serviceStatus.DeployedAffinity };

        if (!JsonEnvelope.IsActive)
        {
            statusWriter.WriteConfiguration(resolvedIdentity);
        }

        // The failure carries the subclass's error code and the read's error message, or "Unknown
        // error" when there is none.
        if (!serviceStatus.Ok)
        {
            Logger.LogError("Failed to get {ServiceTitle} Service status: {Error}", ServiceTitle, serviceStatus.ErrorMessage);
            return Result.Failure(StatusFailedErrorCode, ("message", serviceStatus.ErrorMessage ?? UnknownError));
        }

        // Status is dereferenced with ! once Ok is true, so a successful read is expected to carry
        // a status.
        var status = serviceStatus.Status!;
        var logsResult = await FetchLogsAsync(logLines, cancellationToken);

        // A failed log fetch does not fail the command. It is logged at debug level, and logs
        // becomes null.
        if (!logsResult.Ok)
        {
            Logger.LogDebug("Failed to retrieve {ServiceTitle} Service logs (service is {Status}): {Error}", ServiceTitle, status, logsResult.Message);
        }

        var logs = logsResult.Ok ? logsResult.Message : null;
        // The update warning is raised before the result is emitted, in both JSON and console
        // modes.
        MaybeWarnUpdateAvailable(serviceStatus);

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                status,
                logs,
                version = ToVersionPayload(serviceStatus),
                container = ToContainerPayload(serviceStatus),
                identity = resolvedIdentity
            });
        }
        else
        {
            statusWriter.WriteStatusWithLogs(status, logs, serviceStatus, UpdateCommandHint);
        }

        return Result.Success();
    }

    /// <summary>
    /// The status, logs and last read are held in locals that the live-update callback assigns, and
    /// the method reads them after the live display ends.
    /// </summary>
    private async Task<Result> WatchStatusAsync(int logLines, int pollIntervalSeconds, CancellationToken cancellationToken, DataConnectionIdentity identity)
    {
        // Starting values are empty strings, so the JSON result still has strings if the loop
        // never runs.
        var currentStatus = string.Empty;
        var currentLogs = string.Empty;
        // This stays null if cancellation was requested before the first poll, which is why the
        // code after the loop checks it for null.
        SpcsServiceStatus? serviceStatus = null;
        var failed = false;
        var pollInterval = TimeSpan.FromSeconds(pollIntervalSeconds);

        // In console mode the configuration is written once, before the live display, from an
        // extra status read. Only the affinity of that read is used; its Ok flag is not checked.
        if (!JsonEnvelope.IsActive)
        {
            // Resolve affinity for the header; one extra status query at startup,
            // not counted against --poll-interval.
            var initial = await ReadStatusAsync(cancellationToken);
            statusWriter.WriteConfiguration(identity with { Affinity = initial.DeployedAffinity });
        }

        // Each iteration reads the status, fetches logs, redraws the display and then waits for
        // the poll interval. A failed status read redraws once and breaks out of the loop.
        await statusWriter.WriteLiveUpdatesAsync(ServiceTitle, async ctx =>
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                serviceStatus = await ReadStatusAsync(cancellationToken);

                if (!serviceStatus.Ok)
                {
                    // The error message takes the place of the status text. The failed flag makes
                    // the method return a failure once the live display ends.
                    currentStatus = serviceStatus.ErrorMessage ?? UnknownError;
                    failed = true;

                    // The last successful logs are kept in this final redraw, so the error is
                    // shown alongside them.
                    ctx.UpdateTarget(SpcsServiceStatusWriter.BuildLiveDisplay(currentStatus, currentLogs, serviceStatus, UpdateCommandHint));
                    break;
                }

                currentStatus = serviceStatus.Status!;

                var logsResult = await FetchLogsAsync(logLines, cancellationToken);

                if (!logsResult.Ok)
                {
                    Logger.LogDebug("Failed to retrieve {ServiceTitle} Service logs during watch: {Error}", ServiceTitle, logsResult.Message);
                }

                // A failed log fetch or a null message clears the displayed logs to empty rather
                // than keeping the previous ones.
                currentLogs = logsResult.Ok ? logsResult.Message ?? string.Empty : string.Empty;

                ctx.UpdateTarget(SpcsServiceStatusWriter.BuildLiveDisplay(currentStatus, currentLogs, serviceStatus, UpdateCommandHint));

                // If cancellation happens during this wait, Task.Delay throws
                // OperationCanceledException instead of the loop ending through the while check.
                await Task.Delay(pollInterval, cancellationToken);
            }
        });

        // The error is reported using the message from the last failed read.
        if (failed)
        {
            Logger.LogError("Failed to get {ServiceTitle} Service status: {Error}", ServiceTitle, currentStatus);
            return Result.Failure(StatusFailedErrorCode, ("message", currentStatus));
        }

        // Only the last status read is checked for an available update, and the warning is shown
        // once after watching ends.
        if (serviceStatus != null)
        {
            MaybeWarnUpdateAvailable(serviceStatus);
        }

        // JSON mode reports only the final poll's values, not each poll. The version, container
        // and affinity fields fall back to null or to the plain identity when no status was read.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                status = currentStatus,
                logs = currentLogs,
                version = serviceStatus != null ? ToVersionPayload(serviceStatus) : null,
                container = serviceStatus != null ? ToContainerPayload(serviceStatus) : null,
                identity = serviceStatus != null ? identity with { Affinity = serviceStatus.DeployedAffinity } : identity
            });
        }

        return Result.Success();
    }

    /// <summary>
    /// Every status read, in both modes, goes through NormalizeStatus, so a subclass's adjustment
    /// applies everywhere.
    /// </summary>
    private async Task<SpcsServiceStatus> ReadStatusAsync(CancellationToken cancellationToken)
    {
        var serviceStatus = await FetchStatusAsync(cancellationToken);

        return NormalizeStatus(serviceStatus);
    }

    /// <summary>
    /// Nothing is emitted unless the status is out of date.
    /// </summary>
    private void MaybeWarnUpdateAvailable(SpcsServiceStatus serviceStatus)
    {
        if (!serviceStatus.IsOutOfDate)
        {
            return;
        }

        // A null or whitespace hint gives "a newer image is pinned". A hint such as "x update"
        // gives "run 'x update'".
        var hint = string.IsNullOrWhiteSpace(UpdateCommandHint)
            ? "a newer image is pinned"
            : $"run '{UpdateCommandHint}'";
        EmitWarning("SERVICE_UPDATE_AVAILABLE", SpcsUpgradeGate.FormatUpdateAvailableMessage(ServiceTitle, serviceStatus, hint));
    }

    /// <summary>
    /// Returns null when the status has no container details, so the JSON container field becomes
    /// null.
    /// </summary>
    private static object? ToContainerPayload(SpcsServiceStatus serviceStatus)
    {
        var container = serviceStatus.Container;

        return container == null
            ? null
            : new { container_name = container.ContainerName, status = container.Status, message = container.Message, restart_count = container.RestartCount };
    }

    private static object ToVersionPayload(SpcsServiceStatus serviceStatus) => new
    {
        deployed = serviceStatus.DeployedVersion,
        target = serviceStatus.TargetVersion,
        out_of_date = serviceStatus.IsOutOfDate,
    };
}
