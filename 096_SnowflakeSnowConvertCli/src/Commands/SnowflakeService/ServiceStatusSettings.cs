/*
 * Command-line options for the service status command: watch mode, poll interval, connection,
 * warehouse and role overrides, and the number of log lines. Validate rejects a poll interval
 * given without --watch or set below 1. Schema and database overrides are fixed to null through
 * the explicit interface members.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands.Data;
using Snowflake.SnowConvert.Cli.Commands.Shared;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.SnowflakeService;

[ExcludeFromCodeCoverage]
public class ServiceStatusSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    [CommandOption("-w|--watch")]
    [Description("Continuously poll service status and stream container logs.")]
    [DefaultValue(false)]
    public bool Watch { get; set; }

    [CommandOption("--poll-interval <SECONDS>")]
    [Description("Seconds between polls in --watch mode (default 5; minimum 1). Requires --watch.")]
    public int? PollInterval { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// These explicit implementations return null, so this command never supplies a schema or
    /// database override and exposes no option for either.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;

    /// <summary>
    /// The checks run in this order. With no poll interval, validation passes. For example,
    /// "--poll-interval 0" without --watch reports the --watch error first, while "--watch
    /// --poll-interval 0" reports the minimum-value error.
    /// </summary>
    public override ValidationResult Validate()
    {
        if (PollInterval == null)
        {
            return ValidationResult.Success();
        }

        if (!Watch)
        {
            return ValidationResult.Error("--poll-interval can only be used together with --watch.");
        }

        if (PollInterval < 1)
        {
            return ValidationResult.Error("--poll-interval must be at least 1 second.");
        }

        return ValidationResult.Success();
    }

    /// <summary>
    /// The value in brackets is optional, so the flag can be given with or without a count. IsSet
    /// is what the telemetry payload reports. Initializing it to a new instance keeps the property
    /// from being null.
    /// </summary>
    [CommandOption("--log-lines [LINES]")]
    [Description("Number of log lines to fetch from the service container (default 20). Logs are always included in the status output.")]
    public FlagValue<int> LogLines { get; set; } = new();
}
