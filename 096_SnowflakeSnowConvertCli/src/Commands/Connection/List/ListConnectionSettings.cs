/*
 * Command-line settings for listing connections; Spectre.Console.Cli binds the parsed arguments
 * onto this class.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Connection.List;

[ExcludeFromCodeCoverage]
public class ListConnectionSettings : CommandSettings
{
    /// <summary>
    /// Accepts either the short -l or the long --source-language form, and the property stays null
    /// when the option is not given.
    /// </summary>
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description("Source language of the connection. If omitted, shows a summary of all connections. To view the supported languages, run `scai connection list --help`.")]
    public string? SourceLanguage { get; set; }
}
