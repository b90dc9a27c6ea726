/*
 * Removes one installed version of the tool from the per-user install directory.
 * ExecuteCommandAsync runs a fixed sequence of guards: it refuses system-level installs, rejects
 * versions that do not parse, and refuses the running version. It then asks ILocalVersionService
 * to prepare the removal, which yields the directory and the byte count it will free. Unless
 * --force is given or the console is non-interactive, the user must confirm, with no as the
 * default; declining is reported and still counts as success. After deletion, the outcome goes
 * either into the JSON envelope as VersionsRemoveResult or to the update notification writer.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Controller.Interfaces;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Update;

[ExcludeFromCodeCoverage]
public class VersionsRemoveSettings : CommandSettings
{
    /// <summary>
    /// Must parse as a semantic version, otherwise the command fails with UPD0008 before any
    /// filesystem work.
    /// </summary>
    [CommandArgument(0, "<VERSION>")]
    [Description("Version to remove (e.g., 2.5.0 or 2.6.0-rc.3)")]
    public string Version { get; set; } = string.Empty;

    /// <summary>
    /// Only suppresses the prompt; when the console is not interactive the prompt is skipped even
    /// without this flag.
    /// </summary>
    [CommandOption("-f|--force")]
    [Description("Skip the interactive confirmation prompt.")]
    public bool Force { get; set; }
}

public sealed class VersionsRemoveCommand : SimpleCommandBase<VersionsRemoveSettings>
{
    private readonly IInstallLocationDetector _installLocationDetector;
    private readonly ILocalVersionService _localVersionService;
    private readonly IUpdateNotificationWriter _writer;
    private readonly IVersionInfoProvider _versionInfoProvider;
    private readonly IAnsiConsole _ansiConsole;

    protected override string CommandName => "remove";

    protected override bool RequiresProject => false;

    protected override bool RequiresSnowflakeAccount => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    public VersionsRemoveCommand(
        CommandDependencies dependencies,
        IInstallLocationDetector installLocationDetector,
        ILocalVersionService localVersionService,
        IUpdateNotificationWriter writer,
        IVersionInfoProvider versionInfoProvider,
        IAnsiConsole ansiConsole)
        : base(dependencies)
    {
        _installLocationDetector = installLocationDetector;
        _localVersionService = localVersionService;
        _writer = writer;
        _versionInfoProvider = versionInfoProvider;
        _ansiConsole = ansiConsole;
    }

    protected override Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        VersionsRemoveSettings settings,
        CancellationToken cancellationToken)
    {
        // System-level installs are refused first so every later step can assume a user-local
        // layout; the null check on the base directory below depends on this order.
        if (_installLocationDetector.GetInstallType() == InstallType.SystemLevel)
        {
            return Task.FromResult(Results.Result.Failure("UPD0012"));
        }

        // The parsed value is discarded; parsing only gates the raw string, which is what later
        // steps compare and pass on.
        if (!VersionUtils.TryParseSemanticVersion(settings.Version, out _))
        {
            return Task.FromResult(Results.Result.Failure("UPD0008", ("version", settings.Version)));
        }

        var userLocalBaseDir = _installLocationDetector.GetUserLocalBaseDir()
            ?? throw new InvalidOperationException("GetUserLocalBaseDir returned null after UserLocal install type was confirmed.");
        var currentVersion = _versionInfoProvider.GetVersionInfo().AppVersion;

        // Removing the running version is refused, using VersionUtils.AreSameVersion rather than
        // plain string equality for the comparison.
        if (VersionUtils.AreSameVersion(settings.Version, currentVersion))
        {
            return Task.FromResult(Results.Result.Failure("UPD0013", ("version", settings.Version)));
        }

        // PrepareRemoval resolves the version's directory and the size it would free without
        // deleting anything; its error is passed through unchanged.
        var prepared = _localVersionService.PrepareRemoval(userLocalBaseDir, settings.Version);
        if (!prepared.Ok)
        {
            return Task.FromResult(Results.Result.Failure(prepared.Error));
        }

        // freedBytes comes from the prepare step, so the reported figure is measured before
        // deletion rather than after.
        var (versionPath, freedBytes) = prepared.Data;

        // The prompt runs only when --force is absent and the console reports interactive
        // capabilities; non-interactive consoles delete without asking.
        if (!settings.Force && _ansiConsole.Profile.Capabilities.Interactive)
        {
            var confirmPrompt = $"Remove version {settings.Version} from {versionPath}?";
            // Defaults to false, so accepting the prompt without an answer keeps the version.
            var confirmed = _ansiConsole.Confirm(confirmPrompt, defaultValue: false);
            if (!confirmed)
            {
                _writer.WriteVersionRemoveAborted(settings.Version);
                // A declined prompt is a normal outcome, not a failure, so nothing is deleted and
                // success is returned.
                return Task.FromResult(Results.Result.Success());
            }
        }

        var deleted = _localVersionService.DeleteVersion(versionPath);
        if (!deleted.Ok)
        {
            return Task.FromResult(Results.Result.Failure(deleted.Error));
        }

        // With the JSON envelope active, only the structured result is set and no human-readable
        // message is written.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new VersionsRemoveResult(
                Version: settings.Version,
                InstallRoot: userLocalBaseDir,
                FreedBytes: freedBytes));
        }
        else
        {
            _writer.WriteVersionRemoved(settings.Version, freedBytes);
        }
        return Task.FromResult(Results.Result.Success());
    }

    /// <summary>
    /// Shape of the JSON result; InstallRoot is the user-local base directory, not the removed
    /// version's own path.
    /// </summary>
    internal sealed record VersionsRemoveResult(string Version, string InstallRoot, long FreedBytes);
}
