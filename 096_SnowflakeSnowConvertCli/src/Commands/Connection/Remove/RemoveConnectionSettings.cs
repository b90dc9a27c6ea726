/*
 * Command-line options for connection removal: the source language and the profile name, both
 * declared as required strings.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.Remove;

[ExcludeFromCodeCoverage]
public class RemoveConnectionSettings : CommandSettings
{
    /// <summary>
    /// Accepts either a database type or an ETL platform name. An empty value is rejected by the
    /// command with CNX0018.
    /// </summary>
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description(
        "Database type of the connection. To view the supported languages, run `scai connection list --help`."
    )]
    public required string SourceLanguage { get; set; }

    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection profile to remove.")]
    public required string ConnectionName { get; set; }
}
