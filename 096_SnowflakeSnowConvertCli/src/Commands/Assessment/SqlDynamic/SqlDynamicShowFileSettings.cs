/*
 * Options for show-file. The JSON path is positional and required, and the target file is chosen
 * by --id or --filename, with --id taking precedence when both are given.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Settings for listing all occurrences grouped by source file.
/// </summary>
public sealed class SqlDynamicShowFileSettings : CommandSettings
{
    [CommandArgument(0, "<JSON_FILE>")]
    [Description("Path to the dynamic SQL analysis JSON file")]
    public string JsonFile { get; set; } = string.Empty;

    [CommandOption("--id <ID>")]
    [Description("Occurrence ID to locate the file")]
    public int? Id { get; set; }

    [CommandOption("--filename <NAME>")]
    [Description("Filename to list occurrences for")]
    public string? Filename { get; set; }

    /// <summary>
    /// A plain flag, passed straight into the file view.
    /// </summary>
    [CommandOption("--include-code")]
    [Description("Include source code snippets for each occurrence")]
    public bool IncludeCode { get; set; }
}
