using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Update;

/// <summary>
/// Settings for the update command.
/// </summary>
[ExcludeFromCodeCoverage]
public class UpdateSettings : CommandSettings
{
    /// <summary>
    /// Specific version to install (optional).
    /// </summary>
    [CommandArgument(0, "[VERSION]")]
    [Description("Specific version to install (e.g., 2.5.0 or 2.6.0-rc.3)")]
    public string? Version { get; set; }

    /// <summary>
    /// Release channel to update from (optional).
    /// </summary>
    [CommandOption("--channel <CHANNEL>")]
    [Description("Channel to update from (stable|preview|dev). " +
                 "Wins over SCAI_CHANNEL for this update; saved as the 'channel' setting after a successful update.")]
    public string? Channel { get; set; }

    /// <summary>
    /// Rebuild the local data-connector Python environments after the CLI update.
    /// </summary>
    [CommandOption("--reinstall-python-env")]
    [Description("Rebuild the local DMO and DEW Python environments after a successful CLI update.")]
    public bool ReinstallPythonEnv { get; set; }

    /// <summary>
    /// Hidden flag for the re-spawned process after a handoff; when set, the command only re-syncs
    /// the plugin branch and ignores the version and channel.
    /// </summary>
    [CommandOption("--plugin-only", IsHidden = true)]
    public bool PluginOnly { get; set; }
}
