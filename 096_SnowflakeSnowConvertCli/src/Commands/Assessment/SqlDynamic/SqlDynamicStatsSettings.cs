using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>Settings for the <c>SqlDynamic stats</c> command.</summary>
public sealed class SqlDynamicStatsSettings : CommandSettings
{
    /// <summary>Path to the dynamic SQL analysis JSON file.</summary>
    [CommandArgument(0, "<JSON_FILE>")]
    [Description("Path to the dynamic SQL analysis JSON file")]
    public string JsonFile { get; set; } = string.Empty;
}
