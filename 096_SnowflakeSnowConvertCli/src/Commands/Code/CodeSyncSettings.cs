using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Settings for the code sync command.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeSyncSettings : SnowflakeConnectionSettings
{
    /// <summary>
    /// The directory where the new project will be created.
    /// </summary>
    [CommandArgument(0, "[PROJECT_PATH]")]
    [Description("Directory where the new project will be created")]
    public string? ProjectPath { get; set; }

    /// <summary>
    /// The source language option.
    /// </summary>
    [CommandOption("-l|--language <SOURCE_LANGUAGE>")]
    [Description("Source dialect (e.g., sqlserver, oracle, teradata)")]
    public string? SourceLanguage { get; set; }

    /// <summary>
    /// Path to an existing source code folder.
    /// </summary>
    [CommandOption("-i|--input <SOURCE_FOLDER>")]
    [Description("Path to existing source code directory")]
    public string? InputPath { get; set; }

    /// <summary>
    /// Path to an existing converted code folder.
    /// </summary>
    [CommandOption("--snowflake <CONVERTED_FOLDER>")]
    [Description("Path to existing converted Snowflake code directory")]
    public string? SnowflakePath { get; set; }

    /// <summary>
    /// When set, applies `remaining-mappings.yml` to retie registry paths
    /// and refresh target names.
    /// </summary>
    [CommandOption("--continue")]
    [Description("Apply remaining-mappings.yml to retie registry paths and refresh target names")]
    public bool Continue { get; set; }

    /// <summary>
    /// The Snowflake connection name.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Snowflake connection name (uses default if not specified)")]
    public override string? Connection { get; set; }
}
