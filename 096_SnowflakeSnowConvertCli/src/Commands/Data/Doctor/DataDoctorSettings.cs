/*
 * Defines the command-line options for the data doctor command and checks their values before the
 * command runs. Spectre.Console.Cli binds each option to a property. Validate then rejects a
 * malformed --local-processes list or an unknown --spcs-mode value, returning an error result
 * instead of success. ParseLocalProcesses turns the process list into two placement flags for
 * callers. It returns null when the option is absent, so callers can fall back to the placement
 * the deployment mode implies. Both methods use the same splitting routine, so they see the same
 * normalized names.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Commands.Settings;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Doctor;

[ExcludeFromCodeCoverage]
public class DataDoctorSettings : SnowflakeConnectionSettings, ISourceConnectionSettings, IDriverPathSettings
{
    /// <summary>
    /// Overrides the inherited Connection property so that this command declares its own option
    /// template and description for it.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection to use for checks. If not provided, the default source connection is used.")]
    public string? SourceConnection { get; set; }

    [CommandOption("--driver-path <DRIVER_PATH>")]
    [Description("Path to the source database driver (.dll or .nupkg). Required for Oracle and Teradata if not previously cached.")]
    public string? DriverPath { get; set; }

    [CommandOption("--config")]
    [Description(
        "Path to the migration/validation config YAML file to validate. " +
        "Optional — when omitted, config checks are skipped.")]
    public string? ConfigPath { get; set; }

    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description(
        "Source database dialect (e.g. sqlserver, redshift, teradata). " +
        "Required for platform-specific migration rules such as boundaryDiscoveryMode when the command is not run inside a scai project and the YAML does not set sourcePlatform.")]
    public string? SourceLanguage { get; set; }

    [CommandOption("--worker-config")]
    [Description(
        "Path to the Data Exchange Worker config (dew_configuration.toml) to check. " +
        "Optional — defaults to .scai/config/dew_configuration.toml under the project root " +
        "(or the current directory when not in a project).")]
    public string? WorkerConfig { get; set; }

    /// <summary>
    /// A bool option acts as a flag: it is true only when the switch is present and otherwise keeps
    /// the false default.
    /// </summary>
    [CommandOption("--analyze-partition-keys")]
    [Description(
        "For tables in the migration config that have no partition column configured, suggest a candidate " +
        "from the table's primary key (via the Code Unit Registry) and run partition feasibility analysis " +
        "(NULL ratio, cardinality) against the source database. Requires --source-connection or a project default source connection.")]
    [DefaultValue(false)]
    public bool AnalyzePartitionKeys { get; set; }

    [CommandOption("--spcs-mode")]
    [Description(
        "Run privilege checks for the given deployment mode. " +
        "Use full-spcs when both orchestrator and data exchange worker run in Snowflake (SPCS). " +
        "Use hybrid when only the orchestrator runs in Snowflake (SPCS) and the worker runs locally. " +
        "Use full-local when both orchestrator and worker run locally (no SPCS required). " +
        "full-spcs also skips the local worker checks (RAM, CPU, disk and worker config), because in that mode the worker does not run on this machine; run " +
        "'scai data worker status' to inspect the deployed service instead. " +
        "full-local and hybrid also report a local worker's Python environment that did not build, or a worker source connection that cannot be resolved, as a failure instead of a warning, and full-local does the same for the orchestrator's Python environment. " +
        "When omitted, deployment-mode checks are skipped and the local worker checks run.")]
    public string? SpcsMode { get; set; }

    [CommandOption("--local-processes <PROCESSES>")]
    [Description(
        "Comma-separated list of the processes that run on this machine: orchestrator, worker, or both, or none when neither does. " +
        "Reports a listed process's Python environment that did not build, or the worker's source connection that cannot be resolved, as a failure instead of a warning. " +
        "Runs no deployment-mode checks of its own, and when given it overrides the placement --spcs-mode implies: naming worker runs the local worker checks even under full-spcs, and leaving it out skips them. " +
        "When omitted, --spcs-mode decides which processes run locally; without either, those rows stay warnings.")]
    public string? LocalProcesses { get; set; }

    /// <summary>
    /// Null means the option was not given, which is distinct from a given list that names neither
    /// process. For example, "none" yields (false, false) and "Worker, orchestrator" yields (true,
    /// true). Names other than orchestrator and worker just count as neither here, because
    /// rejecting them is left to Validate.
    /// </summary>
    internal (bool OrchestratorLocal, bool WorkerLocal)? ParseLocalProcesses()
    {
        if (string.IsNullOrWhiteSpace(LocalProcesses)) return null;
        var names = SplitLocalProcesses(LocalProcesses);
        return (names.Contains("orchestrator"), names.Contains("worker"));
    }

    /// <summary>
    /// Empty entries are dropped, whitespace is trimmed and names are lowercased with the invariant
    /// culture. For example, " Worker ,," becomes ["worker"], and ",," becomes an empty array.
    /// </summary>
    private static string[] SplitLocalProcesses(string value) => value
        .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
        .Select(n => n.ToLowerInvariant())
        .ToArray();

    public override ValidationResult Validate()
    {
        if (!string.IsNullOrWhiteSpace(LocalProcesses))
        {
            var names = SplitLocalProcesses(LocalProcesses);
            // A value such as "," passes the blank check but splits into nothing, so it is
            // rejected. Combining "none" with any other entry is rejected as contradictory, which
            // also rules out "none,none". Repeats such as "worker,worker" are accepted.
            if (names.Length == 0 ||
                (names.Length > 1 && names.Contains("none")) ||
                names.Any(n => n is not ("orchestrator" or "worker" or "none")))
            {
                return ValidationResult.Error(
                    "Unknown --local-processes value. Use a comma-separated list of " +
                    "orchestrator and worker, e.g. orchestrator,worker, or none when neither runs on this machine.");
            }
        }

        if (!string.IsNullOrWhiteSpace(SpcsMode))
        {
            // Matching ignores case because the value is lowercased first. The two full modes
            // accept both hyphen and underscore spellings, while hybrid has only one spelling.
            switch (SpcsMode.ToLowerInvariant())
            {
                case "full-spcs":
                case "full_spcs":
                case "hybrid":
                case "full-local":
                case "full_local":
                    break;
                default:
                    return ValidationResult.Error(
                        "Unknown --spcs-mode value. Use full-spcs (orchestrator + worker both in Snowflake), " +
                        "hybrid (orchestrator in Snowflake, worker runs locally), or full-local (orchestrator + worker both run locally).");
            }
        }

        // A blank --local-processes or --spcs-mode skips its own check, so omitting both options
        // always validates.
        return ValidationResult.Success();
    }
}
