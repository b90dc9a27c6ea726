using Spectre.Console.Cli;
using System.ComponentModel;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// Settings for the migration settings get command. Takes a single positional key.
/// </summary>
public sealed class SettingsGetSettings : CommandSettings
{
    /// <summary>
    /// The setting key to read.
    /// </summary>
    [CommandArgument(0, "<KEY>")]
    [Description("Setting key to read.")]
    public string Key { get; init; } = string.Empty;
}
