/*
 * Command-line options for testing a source connection: a required source language and optional
 * profile name, driver path and Snowflake connection. They combine the inherited Snowflake
 * connection settings with the IDriverPathSettings contract.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.Test;

[ExcludeFromCodeCoverage]
public class TestConnectionSettings : SnowflakeConnectionSettings, IDriverPathSettings
{
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description(
        "Source language of the connection. Supported languages: SqlServer, Redshift, Teradata, Oracle, Postgresql, BigQuery, AzureSynapse, Db2, and any ETL platform with a connection profile (see 'scai connection add-etl')."
    )]
    public required string SourceLanguage { get; set; }

    /// <summary>
    /// Unlike the remove and set-default settings, the profile name is optional here and is null
    /// when the option is omitted.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection profile to test")]
    public string? ConnectionName { get; set; }

    /// <summary>
    /// Null when omitted. The description says a cached driver is used when it is not given.
    /// </summary>
    [CommandOption("--driver-path <DRIVER_PATH>")]
    [Description(
        "Path to the source database driver (.dll or .nupkg). Required for Oracle and Teradata if not previously cached."
    )]
    public string? DriverPath { get; set; }

    /// <summary>
    /// Binds the inherited Connection property to -c/--connection.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description(
        "Name of the Snowflake connection to use (from connections.toml). Uses default if not specified."
    )]
    public override string? Connection { get; set; }
}
