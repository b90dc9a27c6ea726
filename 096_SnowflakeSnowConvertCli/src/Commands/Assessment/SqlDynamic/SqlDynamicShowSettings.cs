using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>Settings for the <c>SqlDynamic show</c> command.</summary>
public sealed class SqlDynamicShowSettings : CommandSettings
{
    /// <summary>Path to the dynamic SQL analysis JSON file.</summary>
    [CommandArgument(0, "<JSON_FILE>")]
    [Description("Path to the dynamic SQL analysis JSON file")]
    public string JsonFile { get; set; } = string.Empty;

    /// <summary>Occurrence ID to display.</summary>
    [CommandOption("--id <ID>")]
    [Description("Occurrence ID to display")]
    public int? Id { get; set; }
}
