/*
 * Holds the options for adding a DB2 connection, bound from the command line by the CommandOption
 * attributes. The command checks only Auth. The DB2 handler reads the remaining fields to build
 * the profile. Every connection field is a nullable string, so an omitted option reaches the
 * handler as null.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage(Justification = "Settings classes contain only property definitions with no logic to test")]
public class AddDb2ConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    /// <summary>
    /// An empty or missing value makes the command run the interactive flow rather than the inline
    /// one.
    /// </summary>
    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (standard)")]
    public string? Auth { get; set; }

    [CommandOption("--user <USER>")]
    [Description("DB2 username")]
    public string? User { get; set; }

    [CommandOption("--host <HOST>")]
    [Description("DB2 host")]
    public string? Host { get; set; }

    [CommandOption("--database <DATABASE>")]
    [Description("Database name")]
    public string? Database { get; set; }

    /// <summary>
    /// The port is kept as text and is not parsed here; the default in the help text is not set on
    /// the property, so an omitted --port stays null.
    /// </summary>
    [CommandOption("--port <PORT>")]
    [Description("Port number (default: 50000)")]
    public string? Port { get; set; }

    /// <summary>
    /// The password is taken as a plain command-line value when given inline.
    /// </summary>
    [CommandOption("--password <PASSWORD>")]
    [Description("Password")]
    public string? Password { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
