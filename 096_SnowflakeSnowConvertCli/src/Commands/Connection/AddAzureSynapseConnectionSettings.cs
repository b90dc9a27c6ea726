/*
 * Declares the options of the Azure Synapse connection-add command, which Spectre.Console.Cli
 * binds from the template in each CommandOption attribute. Every option may be omitted at parse
 * time. An empty Auth sends the command down its interactive path, and any value sends it down the
 * inline one. Snowflake connection options come from the base class, and Replace serves the
 * replaceable-settings interface.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Settings for adding an Azure Synapse connection.
/// </summary>
[ExcludeFromCodeCoverage]
public class AddAzureSynapseConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (standard, service-principal, interactive)")]
    public string? Auth { get; set; }

    [CommandOption("--server-url <SERVER_URL>")]
    [Description("Azure Synapse server URL")]
    public string? ServerUrl { get; set; }

    /// <summary>
    /// Held as text rather than a number, so the binder accepts any value and this class does no
    /// range check.
    /// </summary>
    [CommandOption("--port <PORT>")]
    [Description("Port number")]
    public string? Port { get; set; }

    [CommandOption("--database <DATABASE>")]
    [Description("Database name")]
    public string? Database { get; set; }

    [CommandOption("--pool-type <POOL_TYPE>")]
    [Description("Pool type (dedicated, serverless)")]
    public string? PoolType { get; set; }

    [CommandOption("--user <USER>")]
    [Description("Username or Client ID")]
    public string? User { get; set; }

    [CommandOption("--password <PASSWORD>")]
    [Description("Password or Client Secret")]
    public string? Password { get; set; }

    /// <summary>
    /// Nullable, so an omitted flag stays null and can be told apart from an explicit false;
    /// Encrypt works the same way.
    /// </summary>
    [CommandOption("--trust-server-certificate <TRUST_SERVER_CERTIFICATE>")]
    [Description("Trust server certificate")]
    public bool? TrustServerCertificate { get; set; }

    [CommandOption("--encrypt <ENCRYPT>")]
    [Description("Encrypt connection")]
    public bool? Encrypt { get; set; }

    /// <summary>
    /// A plain int, so omitting it binds 0, which cannot be told apart from passing 0.
    /// </summary>
    [CommandOption("--connection-timeout <CONNECTION_TIMEOUT>")]
    [Description("Connection timeout in seconds")]
    public int ConnectionTimeout { get; set; }

    /// <summary>
    /// Overridden to attach this command's option template and help text to the inherited property.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
