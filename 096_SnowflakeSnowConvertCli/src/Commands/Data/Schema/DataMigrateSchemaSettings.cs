/*
 * Holds the options for the migrate-schema command: an optional connection name plus warehouse and
 * role overrides for that connection. Schema and database overrides are always null, so only the
 * connection, warehouse and role can be set from the command line.
 */
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Schema;

/// <summary>
/// Settings for the migrate-schema command
/// </summary>
[ExcludeFromCodeCoverage]
public class DataMigrateSchemaSettings : CommandSettings, ISnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    [CommandOption("-c|--connection <CONNECTION>")]
    [System.ComponentModel.Description(
        "Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [System.ComponentModel.Description(
        "Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [System.ComponentModel.Description(
        "Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// These explicit interface members are constants, so no option can set a schema or database
    /// here.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}
