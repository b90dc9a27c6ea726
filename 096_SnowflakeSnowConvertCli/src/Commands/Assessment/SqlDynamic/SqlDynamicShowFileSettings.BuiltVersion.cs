using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>Settings for the <c>SqlDynamic show-file</c> command.</summary>
public sealed class SqlDynamicShowFileSettings : CommandSettings
{
    /// <summary>Path to the dynamic SQL analysis JSON file.</summary>
    [CommandArgument(0, "<JSON_FILE>")]
    [Description("Path to the dynamic SQL analysis JSON file")]
    public string JsonFile { get; set; } = string.Empty;

    /// <summary>Optional occurrence ID to resolve the file by when no filename is provided.</summary>
    [CommandOption("--id <ID>")]
    [Description("Occurrence ID used to resolve the source file")]
    public int? Id { get; set; }

    /// <summary>Source filename to list code units for.</summary>
    [CommandOption("--filename <FILENAME>")]
    [Description("Source filename to list code units for")]
    public string? Filename { get; set; }

    /// <summary>Whether to include full source code in the output.</summary>
    [CommandOption("--include-code")]
    [Description("Include procedure source code in the output")]
    [DefaultValue(false)]
    public bool IncludeCode { get; set; }
}
