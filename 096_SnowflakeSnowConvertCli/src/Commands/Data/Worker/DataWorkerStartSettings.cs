/*
 * Holds the command-line options for starting a data exchange worker, bound by Spectre.Console.Cli
 * from the attributed properties. Validation of the local-start flags goes to
 * LocalStartSettingsValidation. EffectiveReadyTimeoutSeconds supplies the default wait, and the
 * credential override interface reports null for schema and database.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

[ExcludeFromCodeCoverage]
public class DataWorkerStartSettings
    : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    /// <summary>
    ///     Default wait, in seconds, for a detached local worker to report ready before it is
    ///     stopped and reported as a failed start.
    /// </summary>
    public const int DefaultReadyTimeoutSeconds = 120;

    [CommandOption("--local")]
    [Description(
        "Run the data exchange worker as a local process (requires a DEW config file) instead of resuming the SPCS service."
    )]
    [DefaultValue(false)]
    public bool Local { get; set; }

    [CommandOption("--detach")]
    [Description(
        "With --local: start the worker in the background and return once it reports ready (every worker thread is polling for tasks), or exit non-zero with the end of its log if it exits or times out first. Stop it with 'scai data worker stop --local'."
    )]
    [DefaultValue(false)]
    public bool Detach { get; set; }

    /// <summary>
    /// Nullable so an omitted option can be told apart from an explicit value; read it through
    /// EffectiveReadyTimeoutSeconds.
    /// </summary>
    [CommandOption("--ready-timeout <SECONDS>")]
    [Description(
        "With --detach: how long to wait for the process to report ready before stopping it and failing. Defaults to 120."
    )]
    public int? ReadyTimeoutSeconds { get; set; }

    /// <summary>
    /// For example, null gives 120 and 45 gives 45.
    /// </summary>
    public int EffectiveReadyTimeoutSeconds => ReadyTimeoutSeconds ?? DefaultReadyTimeoutSeconds;

    [CommandOption("--skip-doctor")]
    [Description(
        "With --local: start without the doctor checks it runs first (the data exchange worker doctor and the DEW configuration checks). Its environment is still prepared. For callers that just ran 'scai data doctor' and it passed."
    )]
    [DefaultValue(false)]
    public bool SkipDoctor { get; set; }

    /// <summary>
    /// Optional positional argument; when absent, null is passed to config resolution and nothing
    /// is appended to the stop command.
    /// </summary>
    [CommandArgument(0, "[CONFIG_FILE]")]
    [Description("Path to the configuration file for the data exchange worker.")]
    public string? ConfigFile { get; set; }

    [CommandOption("--local-results-directory <PATH>")]
    [Description(
        "Custom directory where the local worker writes result data. Defaults to ~/.data_exchange_agent/result_data. Only applies when --local is used."
    )]
    public string? LocalResultsDirectory { get; set; }

    [CommandOption("--resume-compute-pool")]
    [Description(
        "Resume the compute pool before resuming the service if it is suspended. Without this, a suspended pool fails the resume with guidance to re-run with this flag."
    )]
    [DefaultValue(false)]
    public bool ResumeComputePool { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description(
        "Name of the Snowflake connection to use (from connections.toml). Uses default if not specified."
    )]
    public override string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description(
        "Warehouse to use. Overrides the value specified for the Snowflake connection."
    )]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// Left null when omitted and passed through as-is to the service lookups and the resume call.
    /// </summary>
    [CommandOption("--service-name <SERVICE_NAME>")]
    [Description(
        "Name of the Data Exchange Worker SPCS service to act on, so multiple workers can coexist in one account. Sanitized to a safe SQL identifier and uppercased. Defaults to DATA_EXCHANGE_WORKER_SERVICE."
    )]
    public string? ServiceName { get; set; }

    /// <summary>
    /// Only Local, Detach, ReadyTimeoutSeconds and SkipDoctor are checked here; the connection and
    /// service options are not validated in this method.
    /// </summary>
    public override ValidationResult Validate()
    {
        return LocalStartSettingsValidation.Validate(Local, Detach, ReadyTimeoutSeconds, SkipDoctor);
    }

    /// <summary>
    /// Explicit implementations, so these are visible only through the interface, and they are
    /// always null for this command.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}
