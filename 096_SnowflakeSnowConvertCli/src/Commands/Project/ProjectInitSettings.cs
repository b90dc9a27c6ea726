/*
 * Gathers the input for the project init command: Spectre.Console.Cli fills one positional path
 * and several named options into this object, which also serves as ISnowflakeConnectionSettings.
 * The class only holds the values and does not check or act on them.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

/// <summary>
/// Settings for the project init command.
/// </summary>
[ExcludeFromCodeCoverage]
public class ProjectInitSettings : CommandSettings, ISnowflakeConnectionSettings
{
    /// <summary>
    /// Square brackets make this positional argument optional, so Path stays null when it is not
    /// given.
    /// </summary>
    [CommandArgument(0, "[PATH]")]
    [Description("Optional directory to create the project in. If omitted, uses the current directory.")]
    public string? Path { get; set; }

    [CommandOption("-n|--name <NAME>")]
    [Description("Project name. If omitted, defaults to the target folder name.")]
    public string? Name { get; set; }

    /// <summary>
    /// The C# required modifier forces any object initializer that builds these settings to set
    /// this property.
    /// </summary>
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description("Source language for the project")]
    public required string SourceLanguage { get; set; }

    [CommandOption("-i|--input-code-path <INPUT_CODE_PATH>")]
    [Description(
        "Optional path to source code files to copy into the project's Source folder during initialization"
    )]
    public string? InputCodePath { get; set; }

    /// <summary>
    /// Both names are aliases and neither takes a value, so this is a flag: present means true,
    /// absent means false.
    /// </summary>
    [CommandOption("--code-already-split|--skip-split")]
    [Description(
        "Skip the arrange/split phase when source code is already split. Proceeds directly to code unit registry generation and marks the project to use the new folder structure."
    )]
    [DefaultValue(false)]
    public bool CodeAlreadySplit { get; set; }

    /// <summary>
    /// Stays null when the option is omitted.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description(
        "Snowflake connection name to save as project default. Precedence: -c option > project connection > default TOML connection."
    )]
    public string? Connection { get; set; }
}
