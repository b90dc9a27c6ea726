using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Spectre.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Decides whether an out-of-date SPCS orchestrator or worker service may be upgraded, and carries
/// the upgrade out. A running service is dropped and recreated only once the user confirms or passes
/// <c>--yes</c>; a kept custom image, disabled auto-update, a downgrade or a channel switch leave the
/// service as it is, with a warning.
/// </summary>
internal sealed class SpcsUpgradeGate
{
    private const string AutoUpdateDisabledReason = "auto-update is disabled";

    private readonly IAnsiConsole console;
    private readonly IJsonEnvelopeWriter jsonEnvelope;
    private readonly ILogger logger;

    /// <param name="jsonEnvelope">Captures the notice for a consumer of <c>--json</c>.</param>
    public SpcsUpgradeGate(IAnsiConsole console, IJsonEnvelopeWriter jsonEnvelope, ILogger logger)
    {
        this.console = console;
        this.jsonEnvelope = jsonEnvelope;
        this.logger = logger;
    }

    /// <summary>
    /// Checks the service and, when it may proceed, upgrades it; the upgrade result is present only
    /// when the upgrade was run.
    /// </summary>
    /// <param name="getStatus">Reads the service's status.</param>
    /// <param name="upgrade">
    /// Runs the upgrade; it is handed a callback that reports the versions the upgrade moves between,
    /// shown on the spinner.
    /// </param>
    /// <param name="resumeUpdateCommand">
    /// The command that would recreate this service: its out-of-date messages then point at it instead
    /// of at <c>--yes</c>.
    /// </param>
    /// <param name="replaceCustomImage">
    /// Whether a deployed custom image is to be replaced with the pinned image rather than kept.
    /// </param>
    internal async Task<Result<SpcsUpgradeOutcome>> CheckAndUpgradeAsync(
        string serviceLabel,
        string failureErrorCode,
        Func<Task<SpcsServiceStatus>> getStatus,
        bool autoUpdateDisabled,
        bool skipPrompt,
        Func<Action<string, string>, Task<SpcsUpgradeResult>> upgrade,
        string? resumeUpdateCommand = null,
        bool replaceCustomImage = false)
    {
        // Evaluation runs before any spinner starts, so prompts and warnings are shown on a quiet
        // console.
        var (decision, status) =
            await EvaluateAsync(serviceLabel, getStatus, autoUpdateDisabled, skipPrompt, resumeUpdateCommand, replaceCustomImage);

        // Skip and UpToDate both return success with no upgrade result; only Proceed reaches the
        // upgrade.
        if (decision != Decision.Proceed)
        {
            return Result<SpcsUpgradeOutcome>.Success(new SpcsUpgradeOutcome(decision, status, null));
        }

        // Replace the spinner's message with the upgrade's versions as soon as they are reported.
        var upgraded = await console.RunWithSpinnerAsync(
            $"Checking {serviceLabel} version...",
            ctx => upgrade(
                (oldVersion, newVersion) => ctx.Status(
                    $"Upgrading {serviceLabel} from {FormatVersion(oldVersion)} to {FormatVersion(newVersion)}...")));

        if (!upgraded.Ok)
        {
            logger.LogError("Failed to upgrade {ServiceLabel}: {Error}", serviceLabel, upgraded.ErrorMessage);
            // A failed upgrade with no message still reports a message, so the error always
            // carries one.
            return Result<SpcsUpgradeOutcome>.Failure(failureErrorCode, ("message", upgraded.ErrorMessage ?? "Unknown error"));
        }

        return Result<SpcsUpgradeOutcome>.Success(new SpcsUpgradeOutcome(decision, status, upgraded));
    }

    /// <summary>
    /// Decides whether an out-of-date service may be upgraded. It reads the status and writes notices
    /// to the console and the JSON envelope, but changes nothing.
    /// </summary>
    /// <param name="getStatus">As in <see cref="CheckAndUpgradeAsync"/>.</param>
    /// <param name="resumeUpdateCommand">See <see cref="CheckAndUpgradeAsync"/>.</param>
    /// <param name="replaceCustomImage">See <see cref="CheckAndUpgradeAsync"/>.</param>
    internal async Task<(Decision Decision, SpcsServiceStatus Status)> EvaluateAsync(
        string serviceLabel,
        Func<Task<SpcsServiceStatus>> getStatus,
        bool autoUpdateDisabled,
        bool skipPrompt,
        string? resumeUpdateCommand = null,
        bool replaceCustomImage = false)
    {
        // The order of checks below matters: a hidden spec is tested before Ok and IsOutOfDate,
        // and a kept custom image wins over disabled auto-update and over the version direction.
        var status = await getStatus();

        // The spec is hidden, so the version cannot be checked.
        if (status.Ok && status.SpecHidden)
        {
            WarnSpecHidden(serviceLabel, status);
            return (Decision.Skip, status);
        }

        // A failed status read is treated as up to date, so an unreadable service is never
        // recreated.
        if (!status.Ok || !status.IsOutOfDate)
        {
            return (Decision.UpToDate, status);
        }

        // A deployed custom image is kept rather than replaced with the pinned one, unless the caller
        // asked to replace it.
        if (KeepsCustomImage(status, replaceCustomImage) &&
            status.DeployedCustomImage is { } customImage)
        {
            WarnCustomImageKept(serviceLabel, status, customImage, resumeUpdateCommand);
            return (Decision.Skip, status);
        }

        // With auto-update disabled, an out-of-date service is reported and left running.
        if (autoUpdateDisabled)
        {
            WarnUpdateAvailable(
                serviceLabel,
                status,
                reason: ResumeKeepsImageReason(status, resumeUpdateCommand, autoUpdateDisabled: true));
            return (Decision.Skip, status);
        }

        // Dev-to-dev moves classify as Upgrade, so they follow the running-service path below
        // rather than this one.
        var change = ClassifyChange(status);
        if (change != VersionChange.Upgrade)
        {
            // Anything but an upgrade points at the command that recreates the service when there is
            // one, and otherwise has to be confirmed.
            var verb = ChangeVerb(change);
            // With a resume command there is no prompt even when skipPrompt is set; the user is
            // sent to that command instead.
            if (resumeUpdateCommand is not null)
            {
                WarnUpdateAvailable(
                    serviceLabel,
                    status,
                    reason: $"run '{resumeUpdateCommand}' to {verb}. Resuming the current version");
                return (Decision.Skip, status);
            }

            var verbAction = $"re-run with --yes to {verb}";
            var verbWarning =
                $"{serviceLabel} will be dropped and recreated to {verb} from " +
                $"{FormatVersion(status.DeployedVersion)} to {FormatVersion(status.TargetVersion)}. Continue?";
            var verbDeclined = $"Skipped; keeping the deployed version.";
            return (Confirm(serviceLabel, status, skipPrompt, verbAction, verbWarning, verbDeclined), status);
        }

        // An upgrade drops a RUNNING service, so it needs `--yes` or a confirmation. A service that
        // is not running is recreated without asking.
        if (status.Status == "RUNNING")
        {
            var action = $"re-run with --yes to upgrade the running service";
            var warning =
                $"{serviceLabel} is running and will be dropped and recreated to upgrade from " +
                $"{FormatVersion(status.DeployedVersion)} to {FormatVersion(status.TargetVersion)}. Continue?";
            var declined = $"Skipped upgrade; keeping the running version.";
            return (Confirm(serviceLabel, status, skipPrompt, action, warning, declined), status);
        }

        return (Decision.Proceed, status);
    }

    private SpcsUpgradeGate.Decision Confirm(
        string serviceLabel,
        SpcsServiceStatus status,
        bool skipPrompt,
        string declinedReason,
        string question,
        string declinedLine)
    {
        // skipPrompt is checked first, so --yes proceeds even under --json or with no terminal.
        if (skipPrompt)
        {
            return Decision.Proceed;
        }

        // A script with no terminal attached can neither see the prompt nor be expected to answer it.
        if (jsonEnvelope.IsActive || !console.Profile.Capabilities.Interactive)
        {
            WarnUpdateAvailable(serviceLabel, status, declinedReason);
            return Decision.Skip;
        }

        if (!console.ConfirmRequired(question))
        {
            console.MarkupLine($"[grey]{declinedLine}[/]");
            return Decision.Skip;
        }

        return Decision.Proceed;
    }

    /// <summary>
    /// Unlike EmitWarning, this path writes no log entry.
    /// </summary>
    private void WarnUpdateAvailable(string serviceLabel, SpcsServiceStatus status, string reason)
    {
        var message = FormatUpdateAvailableMessage(serviceLabel, status, reason);

        console.Warning(message);
        jsonEnvelope.AddWarning("SERVICE_UPDATE_AVAILABLE", message);
    }

    /// <summary>
    /// Explains that the service's spec is hidden, most likely because the current role is not its
    /// owner, and how to recover.
    /// </summary>
    internal static string FormatSpecHiddenMessage(string serviceLabel, SpcsServiceStatus status) =>
        $"{serviceLabel} returned no service spec, so its version cannot be checked. " +
        $"Snowflake shows a service's spec only to its owner{(status.Owner is null ? "" : $" (role {status.Owner})")}, so the " +
        "current role is likely not the owner. Skipping the upgrade; only the owner can upgrade it. " +
        $"OPERATE is enough to resume it as deployed. {SpcsSpecHiddenRecovery.Steps(status.Owner)}";

    /// <summary>
    /// Whether an out-of-date service runs a custom image that is kept: one the caller did not ask to
    /// replace and that is not a dev-channel build.
    /// </summary>
    internal static bool KeepsCustomImage(SpcsServiceStatus? status, bool replaceCustomImage)
    {
        // A dev-channel build counts as replaceable, so the gate updates such a service even
        // though it names a custom image.
        return status is { Ok: true, IsOutOfDate: true } &&
            status.DeployedCustomImage is not null &&
            !replaceCustomImage &&
            !DevChannelConstants.IsDevImageTag(WithoutVersionPrefix(status.DeployedVersion));
    }

    /// <summary>
    /// Names the custom image the service runs and the pinned version it was not replaced with, and
    /// how to change either.
    /// </summary>
    internal static string FormatCustomImageKeptMessage(string serviceLabel, SpcsServiceStatus status, string customImage, string? updateCommand)
    {
        // With a command the flags sit inside its quotes, e.g. "run 'scai data worker setup
        // --force'"; without one it reads "re-run with --force".
        var how = updateCommand is null
            ? "re-run with "
            : $"run '{updateCommand} ";
        var howEnd = updateCommand is null ? "" : "'";
        return
            $"{serviceLabel} runs the custom image {customImage}, so it was not replaced with the pinned image {FormatVersion(status.TargetVersion)}. " +
            $"To change it, {how}--custom-image <image>{howEnd} to deploy another custom image, or " +
            $"{how}--force{howEnd} to replace it with the pinned image.";
    }

    private void WarnCustomImageKept(string serviceLabel, SpcsServiceStatus status, string customImage, string? updateCommand)
    {
        var message = FormatCustomImageKeptMessage(serviceLabel, status, customImage, updateCommand);

        EmitWarning("SERVICE_CUSTOM_IMAGE_KEPT", message);
    }

    private void WarnSpecHidden(string serviceLabel, SpcsServiceStatus status)
    {
        var message = FormatSpecHiddenMessage(serviceLabel, status);

        EmitWarning("SERVICE_SPEC_HIDDEN", message);
    }

    /// <summary>
    /// Logs, echoes, and records one of this gate's notices in the JSON envelope.
    /// </summary>
    internal void EmitWarning(string code, string message)
    {
        logger.LogWarning("{Message}", message);
        console.Warning(message);
        jsonEnvelope.AddWarning(code, message);
    }

    /// <summary>What the gate decided for the service.</summary>
    internal enum Decision
    {
        UpToDate,
        Skip,
        Proceed,
    }

    /// <summary>
    /// How the deployed version relates to the target version.
    /// </summary>
    internal enum VersionChange
    {
        Upgrade,
        Downgrade,
        ChannelSwitch,
        Unknown,
    }

    /// <summary>
    /// Classifies the move by its tags: a move between a dev build and a release is a channel switch,
    /// a move between two dev builds an upgrade, and releases compare as semantic versions. Tags that
    /// do not parse, or that are equal, give <see cref="VersionChange.Unknown"/>.
    /// </summary>
    internal static VersionChange ClassifyChange(SpcsServiceStatus status)
    {
        var deployedIsDev = IsDevTag(status.DeployedVersion);
        var targetIsDev = IsDevTag(status.TargetVersion);

        // If either side is a dev tag, semantic comparison is skipped: one dev side is a channel
        // switch, both dev is an upgrade.
        if (deployedIsDev || targetIsDev)
        {
            return deployedIsDev && targetIsDev ? VersionChange.Upgrade : VersionChange.ChannelSwitch;
        }

        if (!VersionUtils.TryParseSemanticVersion(status.DeployedVersion, out var deployedVersion) ||
            !VersionUtils.TryParseSemanticVersion(status.TargetVersion, out var targetVersion))
        {
            return VersionChange.Unknown;
        }

        // Example: deployed 1.2.0, target 1.3.0 compares above zero, giving Upgrade; equal
        // versions give Unknown.
        var comparison = VersionUtils.Compare(targetVersion, deployedVersion);

        return comparison switch
        {
            > 0 => VersionChange.Upgrade,
            < 0 => VersionChange.Downgrade,
            _ => VersionChange.Unknown,
        };
    }

    /// <summary>
    /// The verb for a classified move. An <see cref="VersionChange.Unknown"/> reads
    /// "replace the image".
    /// </summary>
    internal static string ChangeVerb(VersionChange change) => change switch
    {
        VersionChange.Upgrade => "upgrade",
        VersionChange.Downgrade => "downgrade",
        VersionChange.ChannelSwitch => "switch release channels",
        _ => "replace the image",
    };

    /// <summary>
    /// Why the service is left on its current version: the command that would carry the move out,
    /// where there is one, and otherwise that auto-update is disabled.
    /// </summary>
    internal static string ResumeKeepsImageReason(SpcsServiceStatus status, string? updateCommand, bool autoUpdateDisabled)
    {
        // With no command the reason is always the auto-update text, even when autoUpdateDisabled
        // is false.
        if (updateCommand is null)
        {
            return AutoUpdateDisabledReason;
        }

        var change = ClassifyChange(status);
        var toNamedVersion = $"run '{updateCommand}' to {ChangeVerb(change)}. Resuming the current version";
        return autoUpdateDisabled ? $"auto-update is disabled, so {toNamedVersion}" : toNamedVersion;
    }

    /// <summary>
    /// Names the deployed and the target version, led by a phrase that depends on the move's
    /// direction, and ends with the given reason.
    /// </summary>
    internal static string FormatUpdateAvailableMessage(string serviceLabel, SpcsServiceStatus status, string reason)
    {
        var versions = $"{FormatVersion(status.DeployedVersion)} → {FormatVersion(status.TargetVersion)}";

        var lead = ClassifyChange(status) switch
        {
            VersionChange.Upgrade => $"{serviceLabel} update available ({versions})",
            VersionChange.Downgrade => $"{serviceLabel} is newer than this CLI ({versions} would be a downgrade)",
            VersionChange.ChannelSwitch => $"{serviceLabel} is on a different release channel than this CLI ({versions})",
            _ => $"{serviceLabel} image differs from the one this CLI deploys ({versions})",
        };

        // Example: "Worker update available (v1.2.0 → v1.3.0); auto-update is disabled."
        return $"{lead}; {reason}.";
    }

    /// <summary>
    /// The version a recreation targets: the dev build tag the custom image names, if any, otherwise
    /// the target version.
    /// </summary>
    internal static string ResolveSetupTargetVersion(string? customImage, string targetVersion)
        => DevChannelImagePathBuilder.DevBuildTagOf(customImage) ?? targetVersion;

    /// <summary>
    /// The notice shown as the service is about to be recreated.
    /// </summary>
    internal static string FormatRecreateStartingMessage(string serviceLabel, SpcsServiceStatus status) =>
        $"Recreating {serviceLabel} (dropping {FormatVersion(status.DeployedVersion ?? status.TargetVersion)})...";

    /// <summary>
    /// What the recreation ends with: the version the new service runs.
    /// </summary>
    internal static string FormatRecreatedMessage(string serviceLabel, string version) =>
        $"{serviceLabel} recreated successfully ({FormatVersion(version)}).";

    /// <summary>
    /// Renders a version string for display: a release as <c>vX.Y.Z</c>, a missing version as
    /// <c>vunknown</c>, and a dev build tag as it is.
    /// </summary>
    internal static string FormatVersion(string? version) =>
        IsDevTag(version) ? version : $"v{version ?? "unknown"}";

    /// <summary>A dev-channel build tag, with or without the conventional <c>v</c> prefix.</summary>
    private static bool IsDevTag([NotNullWhen(true)] string? version) =>
        WithoutVersionPrefix(version)?.StartsWith("dev", StringComparison.OrdinalIgnoreCase) ?? false;

    /// <summary>
    /// Drops the conventional leading <c>v</c>, if present.
    /// </summary>
    private static string? WithoutVersionPrefix(string? version) =>
        version is ['v' or 'V', .. var rest] ? rest : version;
}
