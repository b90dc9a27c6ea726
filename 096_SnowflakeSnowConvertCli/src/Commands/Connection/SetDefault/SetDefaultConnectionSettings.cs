/*
 * Command-line options for setting a default source connection. They inherit the Snowflake
 * connection settings and add the required source language and profile name.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.SetDefault;

public class SetDefaultConnectionSettings : SnowflakeConnectionSettings
{
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description(
        "Database type of the connection. To view the supported languages, run `scai connection list --help`."
    )]
    public required string SourceLanguage { get; set; }

    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection profile to set as default.")]
    public required string ConnectionName { get; set; }

    /// <summary>
    /// Overrides the inherited Connection property to bind it to -c/--connection.
    /// ExecuteCommandAsync does not read it directly.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description(
        "Name of the Snowflake connection to use (from connections.toml). Uses default if not specified."
    )]
    public override string? Connection { get; set; }
}
