/*
 * Holds the options of the BigQuery connection-add command, bound by Spectre.Console.Cli from the
 * CommandOption attributes. The command reads only Auth, to choose the interactive or inline flow,
 * and hands the whole object to the credentials handler, which reads the rest. It extends the
 * Snowflake connection settings, overrides Connection so the -c flag and its help text are
 * declared here, and takes part in the replaceable-settings contract through Replace.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage(Justification = "Settings classes contain only property definitions with no logic to test")]
public class AddBigQueryConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this source connection profile")]
    public string? ConnectionName { get; set; }

    /// <summary>
    /// When this is left null or empty, the command runs the handler's interactive flow instead of
    /// the inline one.
    /// </summary>
    [CommandOption("--auth <AUTH>")]
    [Description("Authentication method (service-account, adc)")]
    public string? Auth { get; set; }

    [CommandOption("--project <PROJECT>")]
    [Description("GCP project ID")]
    public string? Project { get; set; }

    [CommandOption("--dataset <DATASET>")]
    [Description("Default BigQuery dataset")]
    public string? Dataset { get; set; }

    [CommandOption("--location <LOCATION>")]
    [Description("BigQuery location (e.g. US, EU, us-central1)")]
    public string? Location { get; set; }

    [CommandOption("--credentials-file <CREDENTIALS_FILE>")]
    [Description("Path to the service account JSON key file")]
    public string? CredentialsFile { get; set; }

    /// <summary>
    /// This is a plain int with no initializer, so an omitted flag leaves it at 0; how 0 is treated
    /// is up to the handler.
    /// </summary>
    [CommandOption("--connection-timeout <CONNECTION_TIMEOUT>")]
    [Description("Connection timeout in seconds")]
    public int ConnectionTimeout { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// This is a bare switch: it is false unless --replace appears on the command line.
    /// </summary>
    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }
}
