/*
 * Declares the command-line options for adding a Teradata source connection profile, bound by
 * Spectre.Console.Cli with Description as help text. AddTeradataConnectionCommand uses an empty
 * Auth to choose the handler's interactive flow.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage]
public class AddTeradataConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (standard, ldap)")]
    public string? Auth { get; set; }

    [CommandOption("--user <USER>")]
    [Description("Username")]
    public string? User { get; set; }

    [CommandOption("--host <HOST>")]
    [Description("Teradata host")]
    public string? Host { get; set; }

    [CommandOption("--database <DATABASE>")]
    [Description("Database name")]
    public string? Database { get; set; }

    /// <summary>
    /// Taken as text; nothing here validates it as a number.
    /// </summary>
    [CommandOption("--port <PORT>")]
    [Description("Port number")]
    public string? Port { get; set; }

    /// <summary>
    /// There is no environment-variable alternative here, so in inline mode a password can come
    /// only from this option.
    /// </summary>
    [CommandOption("--password <PASSWORD>")]
    [Description("Password")]
    public string? Password { get; set; }

    /// <summary>
    /// Non-nullable int, so leaving the option out yields 0.
    /// </summary>
    [CommandOption("--connection-timeout <CONNECTION_TIMEOUT>")]
    [Description("Connection timeout in seconds")]
    public int ConnectionTimeout { get; set; }

    /// <summary>
    /// Overrides the base Connection property to give it this command's option spelling and help.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
