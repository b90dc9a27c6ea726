using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Tries to relaunch a RUNNING service that the upgrade gate lets through before
/// dispatching. Failures that don't stop the dispatch downgrade to a
/// <c>SERVICE_UPDATE_AVAILABLE</c> warning; a failed relaunch fails the command.
/// </summary>
internal sealed class SpcsDispatchRelaunch(
    IAnsiConsole console,
    IJsonEnvelopeWriter jsonEnvelope,
    ILogger logger)
{
    /// <summary>
    /// One relaunchable service: its label for the report, the command whose recovery a failure names,
    /// the error code a failed relaunch returns, and the delegates that read its status and relaunch it.
    /// </summary>
    internal sealed record Service(
        string Label,
        string UpdateCommand,
        string FailureErrorCode,
        Func<Task<SpcsServiceStatus>> GetStatus,
        Func<Task<SpcsUpgradeResult>> Relaunch);

    /// <summary>
    /// Evaluates each service and relaunches the ones the gate allows, in the
    /// given order. <paramref name="countUnfinishedWorkflows"/> is asked only for
    /// relaunch candidates; a service is not relaunched while workflows are unfinished.
    /// </summary>
    internal async Task<Result> RunAsync(
        IReadOnlyList<Service> services,
        bool autoUpdateDisabled,
        Func<Task<Result<int>>> countUnfinishedWorkflows)
    {
        var gate = new SpcsUpgradeGate(console, jsonEnvelope, logger);
        foreach (var service in services)
        {
            var status = await service.GetStatus();
            // Only a service whose status read succeeded and reports RUNNING, in any case, is
            // considered. Everything else is skipped silently.
            if (!status.Ok || !string.Equals(status.Status, "RUNNING", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // The status already read is passed back, so the gate evaluates the same snapshot
            // without a second query.
            var (decision, _) = await gate.EvaluateAsync(
                service.Label, () => Task.FromResult(status), autoUpdateDisabled, true, service.UpdateCommand, false);
            // Any gate decision other than Proceed leaves the service untouched and moves on to
            // the next one.
            if (decision != SpcsUpgradeGate.Decision.Proceed)
            {
                continue;
            }

            // Asked per candidate, just before relaunching, so the count is current for each
            // service.
            var unfinished = await countUnfinishedWorkflows();
            if (!unfinished.Ok)
            {
                // Skipping the relaunch is safe — but say so rather than silently running
                // the old release.
                Warn(service, status,
                    $"could not check for unfinished workflows ({unfinished.Error?.Message ?? "unknown error"}), so it was not relaunched. " +
                    $"Run '{service.UpdateCommand}' once no workflow is running");
                continue;
            }

            // Any unfinished workflow blocks the relaunch, because relaunching would interrupt it.
            // The command still continues with the next service.
            if (unfinished.Data > 0)
            {
                Warn(service, status,
                    $"{unfinished.Data} workflow(s) are not finished yet and relaunching would interrupt them, so it was " +
                    $"not relaunched. Run '{service.UpdateCommand}' once they finish");
                continue;
            }

            // A failed relaunch stops the loop, so later services in the list are not attempted.
            var relaunch = await RelaunchAsync(service, status);
            if (!relaunch.Ok)
            {
                return relaunch;
            }
        }

        return Result.Success();
    }

    private async Task<Result> RelaunchAsync(Service service, SpcsServiceStatus status)
    {
        var from = SpcsUpgradeGate.FormatVersion(status.TargetVersion);

        // The spinner is skipped when the JSON envelope is active, to keep console output out of
        // the envelope.
        var result = jsonEnvelope.IsActive
            ? await service.Relaunch()
            : await console.RunWithSpinnerAsync(
                $"Relaunching {service.Label} on {from}...".EscapeMarkup(),
                service.Relaunch);

        if (!result.Ok)
        {
            logger.LogError("Failed to relaunch {ServiceLabel}: {Error}", service.Label, result.ErrorMessage);
            return Result.Failure(service.FailureErrorCode, ("message", result.ErrorMessage ?? "Unknown error"));
        }

        // A relaunch that did not upgrade stays quiet: there is no upgrade to report.
        if (result.WasUpgraded)
        {
            // Versions come from the relaunch result, not from the pre-relaunch status, so the
            // summary reflects what actually ran.
            var summary = $"Relaunched {service.Label} on {SpcsUpgradeGate.FormatVersion(result.CurrentVersion)} " +
                          $"(was {SpcsUpgradeGate.FormatVersion(result.OldVersion)}); it can take a few minutes to start.";
            logger.LogInformation("{Message}", summary);
            // Only human output.
            if (!jsonEnvelope.IsActive)
            {
                console.Success(summary);
            }
        }

        return Result.Success();
    }

    private void Warn(Service service, SpcsServiceStatus status, string reason)
    {
        // Each warning goes to three places: the log, the console and the JSON envelope, all under
        // the same code.
        var message = SpcsUpgradeGate.FormatUpdateAvailableMessage(service.Label, status, reason);
        logger.LogWarning("{Message}", message);
        console.Warning(message);
        jsonEnvelope.AddWarning("SERVICE_UPDATE_AVAILABLE", message);
    }
}
