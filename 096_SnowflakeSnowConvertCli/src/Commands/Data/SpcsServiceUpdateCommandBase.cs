#nullable enable

using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Shared update workflow for SPCS services.
/// Checks versions, prompts, upgrades, waits for RUNNING, renders results.
/// </summary>
public abstract class SpcsServiceUpdateCommandBase<TSettings>
    : SnowflakeSimpleCommandBase<TSettings>
    where TSettings : CommandSettings, ISnowflakeConnectionSettings, ISpcsServiceUpdateSettings
{
    private readonly DevChannelSpcsSetupHelper devChannelSetupHelper;

    protected abstract string ServiceDisplayName { get; }
    protected abstract string StatusFailedError { get; }
    protected abstract string UpdateFailedError { get; }
    protected abstract IComputePoolService ComputePoolService { get; }

    protected abstract Task<SpcsServiceStatus> GetStatusAsync(
        TSettings settings, CancellationToken cancellationToken);

    protected abstract Task<string?> GetDeployedComputePoolAsync(
        TSettings settings, CancellationToken cancellationToken);

    protected abstract Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
        TSettings settings,
        string computePoolName,
        string? warehouseName,
        string? customImagePath,
        Action<string, string> onUpgradeStarting,
        CancellationToken cancellationToken);

    /// <summary>Service image name in the version catalog — used to build the dev-channel image path.</summary>
    protected abstract string DevServiceImageName { get; }
    protected abstract string NotRunningError { get; }
    protected abstract string RecreateCommand(TSettings settings, string computePool, string? customImage);
    protected abstract Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        TSettings settings, TimeSpan timeout, TimeSpan pollInterval,
        Action<SpcsServiceReadiness> onProgress, CancellationToken cancellationToken);

    protected SpcsServiceUpdateCommandBase(CommandDependencies dependencies, DevChannelSpcsSetupHelper devChannelSpcsSetupHelper)
        : base(dependencies)
    {
        devChannelSetupHelper = devChannelSpcsSetupHelper;
    }

    protected override bool RequiresProject => false;

    /// <summary>
    /// Rebases a deployed custom image onto the pinned image being deployed.
    /// The default does not support rebasing and returns <c>null</c>.
    /// </summary>
    protected virtual Task<CustomImageRebaseResult?> RebaseCustomImageAsync(
        string customImage, string targetVersion, CancellationToken cancellationToken)
        => Task.FromResult<CustomImageRebaseResult?>(null);

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context, TSettings settings, CancellationToken cancellationToken)
    {
        if (!JsonEnvelope.IsActive)
        {
            Console.CliHeader($"Update {ServiceDisplayName}");
        }

        var status = await Console.RunWithSpinnerAsync(
            $"Checking {ServiceDisplayName} version...",
            () => GetStatusAsync(settings, cancellationToken));

        // --custom-image deploys the custom image instead of the pinned one:
        // compare against it and deploy the supplied path. Without it, a
        // service set up with a custom image keeps that image — the gate
        // decides below.
        var customImage = string.IsNullOrWhiteSpace(settings.CustomImage)
            ? null
            : settings.CustomImage.Trim();
        // Retarget right after the first status read so the dev-channel comparison and the gates
        // below all see the custom image as the target. With no custom image, or a failed or
        // hidden status, the status passes through unchanged.
        status = TargetCustomImage(status, customImage);
        // --force has no effect with --custom-image (it picks the image being
        // deployed).
        if (settings.Force && customImage is not null)
        {
            WarnForceIgnored(customImage);
        }

        // Dev-channel images: the pulled catalog gives the build tag the
        // status is compared against.
        string? devBuildTag = null;
        string? devVersion = null;
        var devImagesNeedPush = false;
        // When dev images apply, the catalog's build tag replaces the pinned version as the
        // comparison target. A failed push check aborts before any status is reported.
        if (devChannelSetupHelper.ShouldUseDevImages(customImage))
        {
            if (!(await devChannelSetupHelper.CheckDevImagePushAsync(ResolvedSnowflakeCredentials, cancellationToken))
                    .TryRead(out var pushCheck, out var pushError))
            {
                return Result.Failure(pushError);
            }

            devImagesNeedPush = pushCheck.NeedsPush;
            devBuildTag = pushCheck.Catalog.BuildTag;
            devVersion = pushCheck.Catalog.Version;
            status = DevChannelSpcsSetupHelper.CompareWithDevBuild(status, devBuildTag);
        }

        // This runs after retargeting and the dev comparison because both helpers hand back a
        // failed status untouched. The failure is surfaced only here.
        if (!status.Ok)
        {
            return Result.Failure(
                StatusFailedError,
                ("message", status.ErrorMessage ?? "Unknown error"));
        }

        // Whether a deployed custom image is replaced by the image deployed here.
        var replaceCustomImage = settings.Force || customImage is not null;

        // A kept custom image is offered a rebase onto the pinned image being
        // deployed.
        if (!status.SpecHidden
            && devBuildTag is null
            && SpcsUpgradeGate.KeepsCustomImage(status, replaceCustomImage)
            && status is { DeployedCustomImage: { } deployedCustomImage, TargetVersion: { } targetVersion })
        {
            var rebase = await Console.RunWithSpinnerAsync(
                $"Rebasing custom image {deployedCustomImage} onto the pinned image {SpcsUpgradeGate.FormatVersion(targetVersion)}...",
                () => RebaseCustomImageAsync(deployedCustomImage, targetVersion, cancellationToken));
            // A result of null, or one with no matching outcome and no reason, falls through
            // silently. The gate below then keeps the image.
            switch (rebase)
            {
                case { Outcome: CustomImageRebaseOutcome.Rebased, RebasedImage: { } rebasedImage }:
                    WarnCustomImageRebased(deployedCustomImage, rebase.BaseVersion, targetVersion, rebasedImage);
                    // From here on, deploy the rebased image.
                    customImage = rebasedImage;
                    // Setting this to true makes the KeepsCustomImage check below pass, so the
                    // rebased image goes on to be deployed.
                    replaceCustomImage = true;
                    status = TargetCustomImage(status, customImage);
                    break;

                case { Outcome: CustomImageRebaseOutcome.AlreadyOnTarget }:
                    // The stamped base is already the pinned version — the
                    // image is current in the only sense it can be.
                    ReportCustomImageOnTarget(status, deployedCustomImage, targetVersion);
                    return Result.Success();

                case { Reason: { } reason }:
                    WarnCustomImageNotRebased(deployedCustomImage, targetVersion, reason);
                    break;
            }
        }

        // A hidden spec or a kept custom image ends here: the gate reports the
        // state and nothing is deployed.
        if (status.SpecHidden || SpcsUpgradeGate.KeepsCustomImage(status, replaceCustomImage))
        {
            // A canned status is passed so the gate reports the state without re-querying. Because
            // onUpgradeStarting is null, nothing is deployed.
            await new SpcsUpgradeGate(Console, JsonEnvelope, Logger)
                .EvaluateAsync(
                    ServiceDisplayName,
                    () => Task.FromResult(status),
                    autoUpdateDisabled: false,
                    skipPrompt: settings.Yes,
                    resumeUpdateCommand: null,
                    replaceCustomImage: false);

            if (JsonEnvelope.IsActive)
            {
                // Upgraded is false: this branch returns before UpgradeIfNeededAsync ever runs.
                SetJsonResult(
                    ready: status.Status == "RUNNING",
                    upgraded: false,
                    updateAvailable: false,
                    upgradeSkipped: true,
                    deployedVersion: status.DeployedVersion,
                    targetVersion: status.TargetVersion,
                    version: null);
            }

            return Result.Success();
        }

        if (!status.IsOutOfDate)
        {
            // The fallback order is deployed version, then target version, then the literal
            // "unknown", so the message always has a value.
            var currentVersion = status.DeployedVersion ?? status.TargetVersion ?? "unknown";

            if (JsonEnvelope.IsActive)
            {
                SetJsonResult(
                    ready: status.Status == "RUNNING",
                    upgraded: false,
                    updateAvailable: false,
                    upgradeSkipped: false,
                    deployedVersion: status.DeployedVersion,
                    targetVersion: status.TargetVersion,
                    version: currentVersion);
            }
            else
            {
                Console.SuccessPanel(
                    $"{ServiceDisplayName} is already up to date ({SpcsUpgradeGate.FormatVersion(currentVersion)}).");
                Console.Spacing();
            }

            return Result.Success();
        }

        // Dev-channel images the catalog marks as not yet pushed are synced
        // before the upgrade.
        if (devBuildTag is not null && devImagesNeedPush)
        {
            var devImages = await Console.RunWithSpinnerAsync("Syncing Dev channel data images...",
                _ => devChannelSetupHelper.PushDevImagesAsync(
                    ResolvedSnowflakeCredentials,
                    cancellationToken,
                    force: settings.Yes));
            if (!devImages.TryRead(out var pushed, out var pushImagesError))
            {
                return Result.Failure(pushImagesError);
            }

            // The pushed build replaces the catalog values, so the image path and the label below
            // use what was actually pushed.
            devBuildTag = pushed.BuildTag;
            devVersion = pushed.Version;
        }

        // The dev image path is only used when no custom image is set (see customImage ??
        // devCustomImage below).
        var devCustomImage = devBuildTag is not null
            ? devChannelSetupHelper.ResolveDevServiceImagePath(DevServiceImageName, devBuildTag)
            : null;
        var devImageLabel = devBuildTag is not null
            ? DevChannelSpcsSetupHelper.FormatDevImageLabel(devBuildTag, devVersion)
            : null;

        // Ensure the compute pool is resumed before the upgrade.
        var computePool = await GetDeployedComputePoolAsync(settings, cancellationToken);
        // If no compute pool is found, the resume is skipped. The pool is still passed with "!" to
        // the upgrade, so subclasses receive whatever value was read.
        if (!string.IsNullOrWhiteSpace(computePool))
        {
            var resumeResult = await DataEnvironmentSetup.EnsureComputePoolResumedAsync(
                ComputePoolService, Console,
                ResolvedSnowflakeCredentials, computePool,
                resumeRequested: true,
                setupFailedErrorCode: UpdateFailedError,
                cancellationToken: cancellationToken);
            if (!resumeResult.Ok) return resumeResult;
        }

        // A custom image labels the upgrade with its tag.
        var customImageLabel = customImage is not null ? ImageTag(customImage) : null;

        var updateRenderer = new SpcsUpgradeGate(Console, JsonEnvelope, Logger);
        var upgradeResult = await updateRenderer.CheckAndUpgradeAsync(
            ServiceDisplayName,
            UpdateFailedError,
            // Re-query (compared against the Dev build in dev mode too, so the
            // decision is fresh).
            getStatus: async () => TargetCustomImage(
                CompareWithDevBuildWhenDeployingIt(await GetStatusAsync(settings, cancellationToken), devBuildTag),
                customImage),
            autoUpdateDisabled: false,
            skipPrompt: settings.Yes,
            upgrade: onUpgradeStarting =>
            {
                // The dev label takes precedence over the custom image tag. The callback's second
                // argument is only replaced when a label exists.
                var upgradeLabel = devImageLabel ?? customImageLabel;
                return UpgradeIfNeededAsync(
                    settings,
                    computePool!,
                    settings.Warehouse,
                    customImage ?? devCustomImage,
                    upgradeLabel is null
                        ? onUpgradeStarting
                        : (oldVersion, _) => onUpgradeStarting(oldVersion, upgradeLabel),
                    cancellationToken);
            },
            replaceCustomImage: replaceCustomImage);

        if (!upgradeResult.Ok)
        {
            return Result.Failure(upgradeResult.Error);
        }

        var outcome = upgradeResult.Data;
        // The upgrade can succeed as a call while reporting a failed status. That failure is
        // mapped to the same error as the initial check.
        if (!outcome.Status.Ok)
        {
            return Result.Failure(
                StatusFailedError,
                ("message", outcome.Status.ErrorMessage ?? "Unknown error"));
        }

        // Only a real upgrade waits for RUNNING. A skipped or up-to-date outcome reports right
        // away.
        if (outcome.WasUpgraded)
        {
            // Wait for SPCS to finish cycling the service before reporting.
            var runningResult = await SpcsServiceRunningGate.WaitAsync(
                Console,
                Logger,
                ServiceDisplayName,
                NotRunningError,
                RecreateCommand(
                    settings,
                    string.IsNullOrWhiteSpace(computePool) ? "<compute-pool>" : computePool,
                    customImage),
                (timeout, poll, onProgress) => WaitForServiceRunningAsync(
                    settings, timeout, poll, onProgress, cancellationToken));
            if (!runningResult.Ok)
            {
                return runningResult;
            }

            // JSON payloads report the upgraded-to version: the Dev build tag
            // on the Dev channel, the current version otherwise. A custom
            // image reports its own tag.
            if (JsonEnvelope.IsActive)
            {
                SetJsonResult(
                    ready: true,
                    upgraded: true,
                    updateAvailable: true,
                    upgradeSkipped: false,
                    deployedVersion: outcome.DeployedVersion,
                    targetVersion: outcome.TargetVersion,
                    version: customImage is null
                        ? devBuildTag ?? outcome.CurrentVersion
                        : ImageTag(customImage));
            }
            else
            {
                Console.SuccessPanel(
                    customImage is null
                        ? $"Upgraded {ServiceDisplayName} to {SpcsUpgradeGate.FormatVersion(devImageLabel ?? outcome.CurrentVersion)}."
                        : $"Updated {ServiceDisplayName} to the custom image {customImage}.");
                Console.Spacing();
            }

            return Result.Success();
        }

        // Already up to date — done.
        if (JsonEnvelope.IsActive)
        {
            SetJsonResult(
                ready: outcome.Status.Status == "RUNNING",
                upgraded: false,
                updateAvailable: outcome.UpgradeSkipped && outcome.UpdateAvailable,
                upgradeSkipped: outcome.UpgradeSkipped,
                deployedVersion: outcome.DeployedVersion,
                targetVersion: outcome.TargetVersion,
                version: outcome.CurrentVersion);
        }
        else if (!outcome.UpgradeSkipped)
        {
            Console.SuccessPanel(
                $"{ServiceDisplayName} is already up to date ({SpcsUpgradeGate.FormatVersion(outcome.CurrentVersion)}).");
            Console.Spacing();
        }

        return Result.Success();
    }

    /// <summary>
    /// Warns that a deployed custom image was moved onto the pinned image
    /// with its layers reused as built, and how to recover if it breaks.
    /// </summary>
    private void WarnCustomImageRebased(
        string customImage, string? baseVersion, string? targetVersion, string rebasedImage)
    {
        EmitWarning(
            "SERVICE_CUSTOM_IMAGE_REBASED",
            "{0} runs the custom image {1}, built on the pinned image {2}. It is moved onto the pinned image {3} as {4}: your layers are reused as they were built, not rebuilt, so anything they install against the base image's system libraries (such as a driver) can break. If it does, rebuild your image FROM the pinned image {3} and deploy it with --custom-image <image>, or pass --force to use the pinned image.",
            ServiceDisplayName,
            customImage,
            SpcsUpgradeGate.FormatVersion(baseVersion),
            SpcsUpgradeGate.FormatVersion(targetVersion),
            rebasedImage);
    }

    private void WarnCustomImageNotRebased(string customImage, string? targetVersion, string reason)
    {
        EmitWarning(
            "SERVICE_CUSTOM_IMAGE_NOT_REBASED",
            "The custom image {0} could not be moved onto the pinned image {1}: {2}.",
            customImage,
            SpcsUpgradeGate.FormatVersion(targetVersion),
            reason);
    }

    private void ReportCustomImageOnTarget(SpcsServiceStatus status, string customImage, string? targetVersion)
    {
        if (JsonEnvelope.IsActive)
        {
            SetJsonResult(
                ready: status.Status == "RUNNING",
                upgraded: false,
                updateAvailable: false,
                upgradeSkipped: false,
                deployedVersion: status.DeployedVersion,
                targetVersion: status.TargetVersion,
                version: ImageTag(customImage));
        }
        else
        {
            Console.SuccessPanel(
                $"{ServiceDisplayName} is already up to date: its custom image {customImage} is built on the pinned image {SpcsUpgradeGate.FormatVersion(targetVersion)}.");
            Console.Spacing();
        }
    }

    private void WarnForceIgnored(string customImage)
    {
        EmitWarning(
            "UPDATE_FORCE_IGNORED",
            "--force has no effect with --custom-image: the custom image {0} is deployed instead of the pinned image.",
            customImage);
    }

    // Emits a coded warning through the upgrade gate, formatted with the
    // invariant culture.
    private void EmitWarning(string code, string format, params object[] args)
        => new SpcsUpgradeGate(Console, JsonEnvelope, Logger)
            .EmitWarning(code, string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args));

    /// <summary>
    /// Point a live status at the custom image being deployed: its tag becomes
    /// the target version, and the service is out of date unless it already
    /// runs that image.
    /// </summary>
    private static SpcsServiceStatus TargetCustomImage(SpcsServiceStatus status, string? customImage)
    {
        // Failed or hidden statuses are returned as they are, so callers can still detect the
        // failure or the hidden spec.
        if (customImage is null || !status.Ok || status.SpecHidden)
        {
            return status;
        }

        return status with
        {
            // The image being deployed is the target. Compare by image
            // reference, not deployed version: a custom image reports the
            // same deployed version as the pinned image, so only the image
            // reference tells them apart.
            TargetVersion = ImageTag(customImage),
            IsOutOfDate = !string.Equals(
                status.DeployedCustomImage,
                customImage,
                StringComparison.OrdinalIgnoreCase),
        };
    }

    /// <summary>
    /// The tag of an image reference — <c>image:tag</c>, also past a
    /// registry/path prefix with a port such as
    /// <c>localhost:5000/repo/image:tag</c>. The image is echoed back when
    /// there is no tag.
    /// </summary>
    private static string ImageTag(string image)
    {
        // The last ':' only counts as a tag separator when it comes after the last '/' and is not
        // the final character. Example: "localhost:5000/repo/img" has ':' at 9 and '/' at 14, so
        // there is no tag and the full string is returned. "repo/img:v2" gives "v2", while "img:"
        // is returned whole.
        var tagSeparator = image.LastIndexOf(':');
        return tagSeparator > image.LastIndexOf('/') && tagSeparator < image.Length - 1
            ? image[(tagSeparator + 1)..]
            : image;
    }

    private static SpcsServiceStatus CompareWithDevBuildWhenDeployingIt(
        SpcsServiceStatus status,
        string? devBuildTag) =>
        devBuildTag is null ? status : DevChannelSpcsSetupHelper.CompareWithDevBuild(status, devBuildTag);

    private void SetJsonResult(
        bool ready,
        bool upgraded,
        bool updateAvailable,
        bool upgradeSkipped,
        string? deployedVersion,
        string? targetVersion,
        string? version)
    {
        JsonEnvelope.SetResult(new
        {
            Ready = ready,
            Upgraded = upgraded,
            UpdateAvailable = updateAvailable,
            UpgradeSkipped = upgradeSkipped,
            DeployedVersion = deployedVersion,
            TargetVersion = targetVersion,
            Version = version,
            DataConnectionIdentity = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema, null, null),
        });
    }
}
