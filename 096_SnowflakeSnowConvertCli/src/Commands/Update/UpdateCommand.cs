#nullable enable
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Cli.Commands.Settings;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Services.Channels;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Update;

/// <summary>
/// Checks for updates and upgrades the CLI tool.
/// Optionally switches the update channel and rebuilds the local Python environments.
/// Does not require a project directory or Snowflake connection.
/// </summary>
public class UpdateCommand : SimpleCommandBase<UpdateSettings>
{
    private readonly IApplicationUpdateService _updateService;
    private readonly IMigrationPluginBranchSync _pluginBranchSync;
    private readonly IChannelResolver _channelResolver;
    private readonly SettingsRegistry _settingsRegistry;
    private readonly IScaiSettingsService _settingsService;
    private readonly IDataEnvironmentSetupService _environmentSetup;

    protected override string CommandName => "update";
    protected override bool RequiresProject => false;
    protected override bool RequiresSnowflakeAccount => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    public UpdateCommand(
        CommandDependencies dependencies,
        IApplicationUpdateService updateService,
        IMigrationPluginBranchSync pluginBranchSync,
        IChannelResolver channelResolver,
        SettingsRegistry settingsRegistry,
        IScaiSettingsService settingsService,
        IDataEnvironmentSetupService environmentSetup)
        : base(dependencies)
    {
        _updateService = updateService;
        _pluginBranchSync = pluginBranchSync;
        _channelResolver = channelResolver;
        _settingsRegistry = settingsRegistry;
        _settingsService = settingsService;
        _environmentSetup = environmentSetup;
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        UpdateSettings settings,
        CancellationToken cancellationToken)
    {
        // `--plugin-only` is the post-handoff re-spawn (see below): the CLI payload is
        // already correct, so only the branch needs re-syncing. Never exposed in help —
        // an internal handshake, not a user-facing contract.
        if (settings.PluginOnly)
        {
            return await _pluginBranchSync.EnsureReleasedBranchAsync();
        }

        // A null version means the newest build on the channel; a non-null value must parse as a
        // semantic version before any update work starts.
        var version = settings.Version;

        if (version != null && !VersionUtils.TryParseSemanticVersion(version, out _))
        {
            return Result.Failure(
                "UPD0008",
                ("version", version));
        }

        // `--channel` is validated here, in the command, before any update work starts.
        Channel? requested = null;
        if (settings.Channel != null)
        {
            if (!ChannelExtensions.TryParse(settings.Channel, out var parsed))
            {
                return Result.Failure(
                    "SET0004",
                    ("key", "channel"),
                    ("value", settings.Channel),
                    ("channels", string.Join(
                        ", ",
                        CliConstants.Update.KnownChannels.Select(c => c.ToCanonicalString()))));
            }

            requested = parsed;
        }

        // The channel that was effective BEFORE this update; PersistChannel uses it
        // to skip saving a channel that already matches.
        var channelBeforeUpdate = _channelResolver.ResolveUpdateChannel();

        // Restart is disabled here so this process can still persist the channel and sync or hand
        // off the plugin branch after the flow returns.
        var innerResult = await _updateService.RunUpdateFlowAsync(
            noAutoUpdate: false,
            skipCache: true,
            force: true,
            version,
            channelOverride: requested);

        // Persist the channel only once the update SUCCEEDED (innerResult.Ok),
        // so a failed update never changes the saved channel. Explicit --channel wins;
        // otherwise record an environment override (SCAI_CHANNEL) that was effective,
        // so configurations without a saved channel converge on one channel.
        if (innerResult.Ok
            && (requested ?? (channelBeforeUpdate is { Source: SettingSource.Env } ? channelBeforeUpdate.Value : null)) is { } channelToSave)
        {
            PersistChannel(channelToSave, channelBeforeUpdate);
        }

        // A successful update that reports a handoff target hands off to it;
        // otherwise the plugin branch is synced here.
        if (innerResult.Ok && !string.IsNullOrEmpty(innerResult.Data))
        {
            // On success, Data carries the handoff target; the branch sync is then left to that
            // target rather than done here.
            await _pluginBranchSync.HandOffToAsync(innerResult.Data);
        }
        else
        {
            // Runs on failure too, so the plugin branch is re-synced even when the upgrade itself
            // did not succeed.
            await _pluginBranchSync.EnsureReleasedBranchAsync();
        }

        // The failure is reported only after the branch step, so a failed update still leaves the
        // branch synced.
        if (!innerResult.Ok)
        {
            return Result.Failure(innerResult.Error);
        }

        // The Python rebuild is opt-in and only reached after a successful update.
        if (!settings.ReinstallPythonEnv)
        {
            return Result.Success();
        }

        return await ReinstallPythonEnvironmentsAsync(cancellationToken);
    }

    /// <summary>
    /// Rebuilds the local Python environments, showing a spinner unless JSON output is active,
    /// and renders the resulting report.
    /// </summary>
    private async Task<Result> ReinstallPythonEnvironmentsAsync(CancellationToken cancellationToken)
    {
        // Under JSON output the spinner is skipped so nothing but the envelope is written to the
        // console.
        var report = JsonEnvelope.IsActive
            ? await EnsurePythonEnvironmentsAsync(cancellationToken)
            : await Console.RunWithSpinnerAsync(
                "Setting up Python environments...",
                () => EnsurePythonEnvironmentsAsync(cancellationToken));

        return DataEnvironmentSetup.RenderReport(Console, report);
    }

    /// <summary>
    /// forceReinstall rebuilds existing environments instead of reusing them, which is the point of
    /// the flag.
    /// </summary>
    private Task<DataEnvironmentReport> EnsurePythonEnvironmentsAsync(CancellationToken cancellationToken)
        => _environmentSetup.EnsureAsync(
            new WorkerEnvironmentSpec(PipExtras: null),
            includeOrchestrator: true,
            skipVenvUpgrade: false,
            cancellationToken,
            forceReinstall: true);

    /// <summary>
    /// The binaries moved but `channel` could not — say so and name the recovery command
    /// rather than leaving the next `update` to re-downgrade to the old channel unknowingly.
    /// </summary>
    private void WarnChannelNotSaved(string canonical, string reason)
    {
        Console.Warning(
            $"Updated, but could not save channel '{canonical}': {reason.TrimEnd('.')}. " +
            $"Run 'scai settings set channel={canonical}' to keep it.");
    }

    /// <summary>
    /// Persists <paramref name="requested"/> as the default update channel. Runs only on a
    /// successful update, so it never records a channel for an update that did not
    /// materialize. Saving must never fail the update itself: it has already succeeded.
    /// </summary>
    private void PersistChannel(Channel requested, ResolvedChannel? channelBeforeUpdate)
    {
        // A requested channel that already matches the built-in channel is a no-op.
        if (channelBeforeUpdate is { Source: SettingSource.BuiltIn, Value: { } existing }
            && existing == requested)
        {
            return;
        }

        var canonical = requested.ToCanonicalString();

        if (!_settingsRegistry.TryGet("channel", out var descriptor))
        {
            // Cannot normally happen; log it and warn so the missing save leaves a trace.
            Logger.LogWarning(
                "Channel setting descriptor not registered; channel {Channel} not saved", canonical);
            WarnChannelNotSaved(canonical, "the channel setting is not registered");
            return;
        }

        var settings = _settingsService.GetSettings();
        var previous = descriptor.GetValue(settings);
        // The no-op flag comes from comparing the stored value with the canonical string, so
        // re-saving the same channel prints no confirmation.
        var mutation = new SettingsMutation(descriptor, previous, canonical, Equals(previous, canonical));

        var applyResult = SettingsBatch.ApplyAndPersist(
            _settingsService,
            [mutation],
            settings,
            (m, snap) => m.Descriptor.Apply(m.NewValue, snap));

        // A save failure only warns; the update has already succeeded and its result stays
        // Success.
        if (!applyResult.Ok)
        {
            WarnChannelNotSaved(
                canonical,
                $"{_settingsService.SettingsFilePath}: {applyResult.Error?.Message ?? "unknown error"}");
            return;
        }

        // JSON output suppresses both the confirmation and the override warning below.
        if (JsonEnvelope.IsActive)
        {
            return;
        }

        if (!mutation.IsNoOp)
        {
            Console.WriteLine(SettingsBatch.FormatUpdatedConfirmation(
                "channel", previous, canonical));
        }

        // An environment override outranks the saved file, so a *different* SCAI_CHANNEL
        // means subsequent updates still follow the env channel. Don't pretend the save
        // took effect silently.
        var afterSave = _channelResolver.ResolveUpdateChannel();
        // An override equal to the requested channel needs no warning, since updates already
        // follow it.
        if (afterSave is { Source: SettingSource.Env, Value: { } overriding }
            && overriding != requested)
        {
            Console.Warning(
                $"SCAI_CHANNEL is set to '{overriding.ToCanonicalString()}' and overrides " +
                $"the saved channel '{canonical}', so auto-update will keep following " +
                $"'{overriding.ToCanonicalString()}'. Unset SCAI_CHANNEL to use '{canonical}'.");
        }
    }
}
