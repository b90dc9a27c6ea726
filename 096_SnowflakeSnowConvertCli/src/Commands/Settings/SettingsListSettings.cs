using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// Settings for <c>scai settings list</c>. No positional arguments.
/// </summary>
public sealed class SettingsListSettings : CommandSettings
{
}
