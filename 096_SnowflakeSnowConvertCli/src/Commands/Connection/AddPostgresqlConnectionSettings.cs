/*
 * Holds the options for adding a PostgreSQL connection, bound by the CommandOption attributes. The
 * command reads Auth and passes the object to the handler. Connection values are nullable strings
 * and the timeout is an int. None has an initializer, so the defaults named in help texts are not
 * applied in this class.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage(Justification = "Settings classes contain only property definitions with no logic to test")]
public class AddPostgresqlConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    /// <summary>
    /// A missing or empty value leads to the interactive flow.
    /// </summary>
    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (standard)")]
    public string? Auth { get; set; }

    [CommandOption("--user <USER>")]
    [Description("PostgreSQL username")]
    public string? User { get; set; }

    [CommandOption("--host <HOST>")]
    [Description("PostgreSQL host")]
    public string? Host { get; set; }

    [CommandOption("--database <DATABASE>")]
    [Description("Database name")]
    public string? Database { get; set; }

    /// <summary>
    /// The port is kept as text with no default set; an omitted --port reaches the handler as null,
    /// not 5432.
    /// </summary>
    [CommandOption("--port <PORT>")]
    [Description("Port number (default: 5432)")]
    public string? Port { get; set; }

    [CommandOption("--password <PASSWORD>")]
    [Description("Password")]
    public string? Password { get; set; }

    /// <summary>
    /// The listed modes are not checked here; an omitted value is null, and the Require default
    /// from the help text must come from the handler.
    /// </summary>
    [CommandOption("--ssl-mode <SSL_MODE>")]
    [Description("SSL mode: Disable | Allow | Prefer | Require | VerifyCA | VerifyFull (default: Require)")]
    public string? SslMode { get; set; }

    /// <summary>
    /// An omitted flag leaves 0, since the int has no initializer.
    /// </summary>
    [CommandOption("--connection-timeout <CONNECTION_TIMEOUT>")]
    [Description("Connection timeout in seconds")]
    public int ConnectionTimeout { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// This is false unless --replace is given, which allows an existing profile of the same name
    /// to be updated in place.
    /// </summary>
    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
