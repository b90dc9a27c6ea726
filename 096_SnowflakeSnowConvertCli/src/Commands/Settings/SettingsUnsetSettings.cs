/*
 * Command-line settings for unset: one positional KEY argument that takes several values and
 * defaults to an empty array, never null.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Settings
{
    public sealed class SettingsUnsetSettings : CommandSettings
    {
        [CommandArgument(0, "<KEY>")]
        [Description("One or more setting keys to clear from the file atomically. Each key may appear at most once.")]
        public string[] Keys { get; init; } = Array.Empty<string>();
    }
}
