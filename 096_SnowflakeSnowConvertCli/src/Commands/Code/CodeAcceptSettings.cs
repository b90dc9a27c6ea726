/*
 * Holds the accept command's only option, an optional --where filter.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Settings for the Accept command.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class CodeAcceptSettings : CommandSettings
{
    /// <summary>
    /// Left empty, every report file is accepted; when set, an initialized registry is required and
    /// conversion-only projects are refused.
    /// </summary>
    [CommandOption("--where <WHERE>")]
    [Description("Filter expression to select which objects to accept. Run 'scai code where' for syntax reference.")]
    public string? Where { get; set; }
}
