/*
 * Command-line options for starting the orchestrator, bound by Spectre.Console.Cli. Validate first
 * checks how the local-mode flags combine, then checks the affinity option, and returns the first
 * failure it finds. EffectiveReadyTimeoutSeconds turns the optional timeout into a concrete
 * number. The credential-override interface gives only the connection, warehouse and role; schema
 * and database are always null.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;

[ExcludeFromCodeCoverage]
public class DataOrchestratorStartSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    /// <summary>
    /// This value is used whenever --ready-timeout is omitted.
    /// </summary>
    public const int DefaultReadyTimeoutSeconds = 120;

    [CommandOption("--local")]
    [Description(
        "Run the orchestrator as a local process instead of resuming the SPCS service.")]
    [DefaultValue(false)]
    public bool Local { get; set; }

    [CommandOption("--detach")]
    [Description(
        "With --local: start the orchestrator in the background and return once it reports ready (its " +
        "first workflow cycle completed), or exit non-zero with the end of its log if it exits or times " +
        "out first. Stop it with 'scai data orchestrator stop --local'.")]
    [DefaultValue(false)]
    public bool Detach { get; set; }

    /// <summary>
    /// Null when the option is omitted; the command then resolves the affinity from the config and
    /// the project.
    /// </summary>
    [CommandOption("--affinity")]
    [Description(
        "With --local: the affinity group the orchestrator serves. It claims only workflows and tasks " +
        "with this affinity, or with none. Defaults to the affinity in .scai/config/dew_configuration.toml, " +
        "then the project's default affinity; with neither (outside a project), it claims every affinity. " +
        "Supports wildcards (e.g. 'team-*').")]
    public string? Affinity { get; set; }

    /// <summary>
    /// The type is nullable, so an omitted option can be told apart from a value that was passed,
    /// and validation receives the raw value.
    /// </summary>
    [CommandOption("--ready-timeout <SECONDS>")]
    [Description(
        "With --detach: how long to wait for the process to report ready before stopping it and failing. " +
        "Defaults to 120.")]
    public int? ReadyTimeoutSeconds { get; set; }

    /// <summary>
    /// For example, when the option is omitted the result is 120, and --ready-timeout 30 gives 30.
    /// </summary>
    public int EffectiveReadyTimeoutSeconds => ReadyTimeoutSeconds ?? DefaultReadyTimeoutSeconds;

    [CommandOption("--skip-doctor")]
    [Description(
        "With --local: start without the doctor checks it runs first (the orchestrator doctor, the " +
        "Snowflake grants check and the SPCS-conflict warning). Its environment is still prepared. For " +
        "callers that just ran 'scai data doctor' and it passed.")]
    [DefaultValue(false)]
    public bool SkipDoctor { get; set; }

    [CommandOption("--resume-compute-pool")]
    [Description(
        "Resume the compute pool before resuming the service if it is suspended. Without this, a " +
        "suspended pool fails the resume with guidance to re-run with this flag.")]
    [DefaultValue(false)]
    public bool ResumeComputePool { get; set; }

    [CommandOption("-y|--yes")]
    [Description("Skip the confirmation prompt.")]
    [DefaultValue(false)]
    public bool Yes { get; set; }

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
    /// The affinity is checked only after the flag combination passes, so the user sees one error
    /// at a time.
    /// </summary>
    public override ValidationResult Validate()
    {
        var flagsResult = LocalStartSettingsValidation.Validate(Local, Detach, ReadyTimeoutSeconds, SkipDoctor);
        if (!flagsResult.Successful)
        {
            return flagsResult;
        }

        return LocalOrchestratorAffinity.ValidateOption(Local, Affinity);
    }

    /// <summary>
    /// These explicit interface members return null, so these settings never carry a schema or
    /// database value.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;

    string? ISnowflakeCredentialOverrideSettings.Database => null;
}
