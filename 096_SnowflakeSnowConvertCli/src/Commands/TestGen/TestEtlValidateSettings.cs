/*
 * Holds the Spectre.Console.Cli options for the ETL validate command, which TestEtlValidateCommand
 * reads to choose authentication, connection policy and the options it builds. Two hidden aliases,
 * --skip-ssis-execution and --informatica-connection, are kept only to trigger deprecation
 * warnings and to be merged into their replacements.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

[ExcludeFromCodeCoverage]
public class TestEtlValidateSettings : CommandSettings, ISnowflakeConnectionSettings, ISourceConnectionSettings
{
    /// <summary>
    /// Resolved case-insensitively against the plugin catalog, then against the SourcePlatform
    /// enum, and otherwise kept as typed; when omitted, it must be inferable from exactly one
    /// platform among the ETL code units.
    /// </summary>
    [CommandOption("--platform <PLATFORM>")]
    [Description("ETL source platform to validate against, by its plugin name (e.g. informatica, ssis). Optional inside a project: when omitted it is inferred from the converted ETL code units (CUR). A platform with no plugin has no built-in executor and is only accepted when test_config.yaml declares an 'external_command:' section.")]
    public string? Platform { get; set; }

    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause to filter ETL code units (same syntax as 'scai code deploy --where').")]
    public string? Where { get; set; }

    [CommandOption("--pipeline <PIPELINE>")]
    [Description("SQL LIKE pattern matched against ETL pipeline names (code_unit_id). Use % for wildcard (e.g. '%Load%'). Only matching pipelines run; all others are skipped. Omit to run all discovered pipelines.")]
    public string? Pipeline { get; set; }

    /// <summary>
    /// Turns off source authentication and lineage generation and sets the Snowflake connection
    /// policy to None, whatever other flags are given.
    /// </summary>
    [CommandOption("--check-env")]
    [Description("Run environment qualification checks (connectivity + platform access) instead of the full validate pipeline. Recommended before long runs to surface misconfigured connections early.")]
    public bool CheckEnv { get; set; }

    [CommandOption("--skip-source-execution")]
    [Description("Skip the source-platform execution step and only run Snowflake-side validation tracks.")]
    public bool SkipSourceExecution { get; set; }

    /// <summary>
    /// Treated the same as --skip-source-execution, but every use also emits a deprecation warning.
    /// </summary>
    [CommandOption("--skip-ssis-execution", IsHidden = true)]
    [Description("Deprecated: use --skip-source-execution.")]
    public bool SkipSsisExecution { get; set; }

    /// <summary>
    /// The combination with either skip flag is rejected before authentication and reported as
    /// TST0016.
    /// </summary>
    [CommandOption("--deploy-units")]
    [Description("Import each unit's source artifact into its platform before executing it, where the platform's plugin can deploy (for example, a PowerCenter workflow export imported with pmrep into the repository registered on its ETL connection). A failed import fails the unit before anything is launched. With --check-env, also checks the deploy tooling and its target. Cannot be combined with --skip-source-execution.")]
    public bool DeployUnits { get; set; }

    /// <summary>
    /// Checked together with --deploy-units in the skip-flag conflict test, but passed to the
    /// options as a separate value.
    /// </summary>
    [CommandOption("--deploy-dry-run")]
    [Description("Resolve and log every unit's deploy (artifact, target, pmrep commands) without running it, then stop: nothing is imported, executed or validated, and each unit is reported as skipped, never passed. Implies --deploy-units.")]
    public bool DeployDryRun { get; set; }

    /// <summary>
    /// Has no effect together with --check-env, because report generation is skipped in that mode.
    /// </summary>
    [CommandOption("--with-lineage")]
    [Description("Order validations by ETL lineage, generating the lineage report first when it does not exist (no separate 'scai test lineage' run needed). Only workflows in the lineage run, level by level; an existing report is reused as-is.")]
    public bool WithLineage { get; set; }

    /// <summary>
    /// An empty value inside an opted-in real-source project is replaced by the project's bindings
    /// registry file if that file exists.
    /// </summary>
    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description("A filesystem path, or a name listed under database_bindings in .scai/config/project.local.yml. The file maps canonical database names to physical databases. Lets parallel workers run the same seeded ETL tests against their own database, and lets a whole run be pointed at one ephemeral database by mapping every name to it. Routes execution only: ETL identity is the code unit id, so results and skip reasons are unaffected. The project's .scai/bindings/database-bindings.yaml, if present, binds any name this file does not map, or the whole run when the flag is omitted.")]
    public string? DatabaseBindings { get; set; }

    /// <summary>
    /// Any non-empty value makes the Snowflake connection Required, unless --check-env is set.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Named Snowflake connection to use (from connections.toml). Overrides the value in test_config.yaml when supplied.")]
    public string? Connection { get; set; }

    /// <summary>
    /// When empty, the project metadata source connection is used for both authentication and the
    /// options.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Named source-database connection to use. Overrides the value in test_config.yaml when supplied.")]
    public string? SourceConnection { get; set; }

    /// <summary>
    /// Takes precedence over --informatica-connection, and it fails with TST0015 if the resolved
    /// platform declares no connection fields.
    /// </summary>
    [CommandOption("--etl-connection <NAME>")]
    [Description("Named ETL tool connection to use (from <platform>.toml, registered with 'scai connection add-etl'). Only valid for a platform whose plugin declares a connection profile. Omit to use that file's default connection.")]
    public string? EtlConnection { get; set; }

    [CommandOption("--informatica-connection <NAME>", IsHidden = true)]
    [Description("Deprecated: use --etl-connection.")]
    public string? InformaticaConnection { get; set; }
}
