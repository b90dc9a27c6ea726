/*
 * Spectre.Console.Cli settings for a status command; the --full switch, false by default, turns on
 * the extended inventory and issue tables.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

[ExcludeFromCodeCoverage]
public class ProjectStatusSettings : CommandSettings
{
    [CommandOption("--full")]
    [Description("Show extended tables: inventory, issue rankings, and most common codes. Default omits these.")]
    [DefaultValue(false)]
    public bool Full { get; set; }
}
