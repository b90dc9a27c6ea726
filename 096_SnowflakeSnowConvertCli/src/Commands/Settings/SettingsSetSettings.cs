using Spectre.Console.Cli;
using System;
using System.ComponentModel;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// Settings for <c>scai settings set KEY=VALUE [KEY2=VALUE2]...</c>.
/// </summary>
/// <remarks>
/// Each positional argument is one <c>key=value</c> assignment. The parser splits on the first <c>=</c>,
/// so the rest of the argument is taken as the value.
/// </remarks>
public sealed class SettingsSetSettings : CommandSettings
{
    /// <summary>
    /// Position 0 as an array takes every remaining positional argument; the empty default lets
    /// ExecuteCommandAsync report SET0008 itself.
    /// </summary>
    [CommandArgument(0, "<KEY=VALUE>")]
    [Description("One or more 'key=value' assignments to apply atomically. Each key may appear at most once.")]
    public string[] Pairs { get; init; } = Array.Empty<string>();
}
