/*
 * Holds the options for adding an Oracle connection. There are three ways to reach the database:
 * host with service name, a tnsnames.ora alias, or a full connect descriptor. Optional wallet
 * settings for TLS are also held here. Every connection value is a nullable string, apart from the
 * int timeout. The command reads Auth to choose the flow. It may also overwrite WalletPassword
 * from the environment variable named by WalletPasswordEnvironmentVariable before the handler
 * reads the object.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage(Justification = "Settings classes contain only property definitions with no logic to test")]
public class AddOracleConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    /// <summary>
    /// When this is empty, the command runs the interactive flow and refuses --wallet-password-env.
    /// </summary>
    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (standard)")]
    public string? Auth { get; set; }

    [CommandOption("--user <USER>")]
    [Description("Username")]
    public string? User { get; set; }

    [CommandOption("--host <HOST>")]
    [Description("Oracle host")]
    public string? Host { get; set; }

    [CommandOption("--service-name <SERVICE_NAME>")]
    [Description("Oracle service name")]
    public string? ServiceName { get; set; }

    /// <summary>
    /// The port is text and has no initializer; the 1521 from the help text is not set here, so an
    /// omitted --port is null.
    /// </summary>
    [CommandOption("--port <PORT>")]
    [Description("Port number (default: 1521)")]
    public string? Port { get; set; }

    /// <summary>
    /// The help text names tcp and tcps, but no check or default is applied in this class; an
    /// omitted value is null.
    /// </summary>
    [CommandOption("--protocol <PROTOCOL>")]
    [Description("Transport for --host/--service-name: tcp | tcps (TLS) (default: tcp)")]
    public string? Protocol { get; set; }

    /// <summary>
    /// This is an alternative to --host/--service-name; the handler decides what happens if both
    /// are given.
    /// </summary>
    [CommandOption("--tns-alias <TNS_ALIAS>")]
    [Description("tnsnames.ora alias to connect to, instead of --host/--service-name")]
    public string? TnsAlias { get; set; }

    /// <summary>
    /// This gives the directory for resolving --tns-alias, and it is kept as a plain path string.
    /// </summary>
    [CommandOption("--tns-admin <TNS_ADMIN>")]
    [Description("Directory holding tnsnames.ora (TNS_ADMIN)")]
    public string? TnsAdmin { get; set; }

    /// <summary>
    /// This is a third way to address the database, given as the whole descriptor text rather than
    /// its parts.
    /// </summary>
    [CommandOption("--connect-descriptor <CONNECT_DESCRIPTOR>")]
    [Description("Full connect descriptor, (DESCRIPTION=...), instead of --host/--service-name")]
    public string? ConnectDescriptor { get; set; }

    [CommandOption("--wallet-dir <WALLET_DIR>")]
    [Description("Oracle wallet directory, for TLS (e.g. an unzipped Autonomous Database wallet)")]
    public string? WalletDirectory { get; set; }

    /// <summary>
    /// This may be replaced after binding: when --wallet-password-env is given with --auth, the
    /// command stores the environment value here.
    /// </summary>
    [CommandOption("--wallet-password <WALLET_PASSWORD>")]
    [Description("Wallet password; not needed for an auto-login wallet (cwallet.sso)")]
    public string? WalletPassword { get; set; }

    /// <summary>
    /// This holds the variable's name, not the secret itself; a whitespace-only name is treated as
    /// absent.
    /// </summary>
    [CommandOption("--wallet-password-env <WALLET_PASSWORD_ENV>")]
    [Description("Read the wallet password from this environment variable")]
    public string? WalletPasswordEnvironmentVariable { get; set; }

    [CommandOption("--password <PASSWORD>")]
    [Description("Password")]
    public string? Password { get; set; }

    /// <summary>
    /// This is an int with no initializer, so an omitted flag leaves 0 for the handler to
    /// interpret.
    /// </summary>
    [CommandOption("--connection-timeout <CONNECTION_TIMEOUT>")]
    [Description("Connection timeout in seconds")]
    public int ConnectionTimeout { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// This is off unless --replace is given; only then is an existing profile with this name
    /// updated in place.
    /// </summary>
    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
