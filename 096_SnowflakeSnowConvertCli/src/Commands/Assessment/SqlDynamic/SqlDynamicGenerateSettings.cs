/*
 * Declares the options for the generate command. All of them are optional to the parser; the
 * command itself requires --source-dir whenever --project-dir is absent.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Settings for generating dynamic SQL analysis from a project or CSV source.
/// </summary>
public sealed class SqlDynamicGenerateSettings : CommandSettings
{
    [CommandOption("--project-dir <PATH>")]
    [Description("Path to SnowConvert project directory")]
    public string? ProjectDirectory { get; set; }

    [CommandOption("--csv-dir <PATH>")]
    [Description("Path to SnowConvert reports directory (CSV files)")]
    public string? CsvDirectory { get; set; }

    [CommandOption("--source-dir <PATH>")]
    [Description("Path to the original source code directory (required with --csv-dir)")]
    public string? SourceDirectory { get; set; }

    /// <summary>
    /// If this names an existing directory, or has no extension and is not an existing file, the
    /// command appends the default timestamped file name.
    /// </summary>
    [CommandOption("-o|--output <FILE>")]
    [Description("Output file path (default: dynamic_sql_analysis_<timestamp>.json in current directory)")]
    public string? OutputFile { get; set; }
}
