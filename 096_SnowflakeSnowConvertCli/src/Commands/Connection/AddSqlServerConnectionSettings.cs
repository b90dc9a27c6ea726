/*
 * Declares the command-line options for adding a SQL Server source connection profile, bound by
 * Spectre.Console.Cli attributes with Description as help text. AddSqlServerConnectionCommand
 * reads Auth to pick interactive or inline mode. When PasswordEnvironmentVariable is set, it fills
 * Password from that variable before handing these settings to SqlServerCredentialsHandler.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage]
public class AddSqlServerConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (windows, standard, service-principal)")]
    public string? Auth { get; set; }

    /// <summary>
    /// For service-principal, User and Password carry the client ID and client secret rather than a
    /// login.
    /// </summary>
    [CommandOption("--user <USER>")]
    [Description("Username (or Client ID for service-principal)")]
    public string? User { get; set; }

    [CommandOption("--database <DATABASE>")]
    [Description("Database name")]
    public string? Database { get; set; }

    /// <summary>
    /// Plain int, so an omitted timeout arrives as 0.
    /// </summary>
    [CommandOption("--connection-timeout <CONNECTION_TIMEOUT>")]
    [Description("Connection timeout in seconds")]
    public int ConnectionTimeout { get; set; }

    [CommandOption("--server-url <SERVER_URL>")]
    [Description("SQL Server URL")]
    public string? ServerUrl { get; set; }

    [CommandOption("--port <PORT>")]
    [Description("Port number")]
    public string? Port { get; set; }

    [CommandOption("--password <PASSWORD>")]
    [Description("Password (or Client Secret for service-principal)")]
    public string? Password { get; set; }

    /// <summary>
    /// Honoured only when --auth is standard or service-principal; the command fails for any other
    /// method and in interactive mode.
    /// </summary>
    [CommandOption("--password-env <PASSWORD_ENV>")]
    [Description("Read the password from this environment variable")]
    public string? PasswordEnvironmentVariable { get; set; }

    /// <summary>
    /// Nullable, so leaving the option out stays null, distinct from an explicit false.
    /// </summary>
    [CommandOption("--trust-server-certificate <TRUST_SERVER_CERTIFICATE>")]
    [Description("Trust server certificate")]
    public bool? TrustServerCertificate { get; set; }

    [CommandOption("--encrypt <ENCRYPT>")]
    [Description("Encrypt connection")]
    public bool? Encrypt { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// Flag option; false unless --replace appears.
    /// </summary>
    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
