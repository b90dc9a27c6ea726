/*
 * Declares the command-line options for adding a Redshift source connection profile.
 * Spectre.Console.Cli binds each CommandOption to its property and shows the Description text in
 * help. The options cover the three sign-in shapes named in the --auth help: serverless workgroup,
 * provisioned cluster, and host with password. Nothing here checks which combination was given;
 * that is left to whatever consumes these settings.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage]
public class AddRedshiftConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (iam-serverless, iam-provisioned-cluster, standard)")]
    public string? Auth { get; set; }

    [CommandOption("--user <USER>")]
    [Description("Username")]
    public string? User { get; set; }

    [CommandOption("--database <DATABASE>")]
    [Description("Database name")]
    public string? Database { get; set; }

    /// <summary>
    /// An int rather than int?, so an omitted --connection-timeout reads as 0 and cannot be told
    /// apart from an explicit 0.
    /// </summary>
    [CommandOption("--connection-timeout <CONNECTION_TIMEOUT>")]
    [Description("Connection timeout in seconds")]
    public int ConnectionTimeout { get; set; }

    [CommandOption("--workgroup <WORKGROUP>")]
    [Description("Redshift Serverless workgroup name")]
    public string? Workgroup { get; set; }

    [CommandOption("--cluster-id <CLUSTER_ID>")]
    [Description("Redshift Provisioned Cluster ID")]
    public string? ClusterId { get; set; }

    [CommandOption("--region <REGION>")]
    [Description("AWS region")]
    public string? Region { get; set; }

    [CommandOption("--access-key-id <ACCESS_KEY_ID>")]
    [Description("AWS Access Key ID")]
    public string? AccessKeyId { get; set; }

    [CommandOption("--secret-access-key <SECRET_ACCESS_KEY>")]
    [Description("AWS Secret Access Key")]
    public string? SecretAccessKey { get; set; }

    [CommandOption("--host <HOST>")]
    [Description("Redshift host")]
    public string? Host { get; set; }

    /// <summary>
    /// Kept as text; nothing here parses or range-checks the port.
    /// </summary>
    [CommandOption("--port <PORT>")]
    [Description("Port number")]
    public string? Port { get; set; }

    [CommandOption("--password <PASSWORD>")]
    [Description("Password")]
    public string? Password { get; set; }

    [CommandOption("--ssl-mode <SSL_MODE>")]
    [Description("SSL mode: Disable | Allow | Prefer | Require | VerifyCA | VerifyFull (default: Require)")]
    public string? SslMode { get; set; }

    /// <summary>
    /// Overrides the base class's Connection property so this command carries its own option
    /// spelling and help text for picking the Snowflake connection.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// A flag that takes no value: present means true, absent leaves it false.
    /// </summary>
    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
