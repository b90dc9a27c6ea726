/*
 * Holds the options for creating a data workflow: Spectre.Console.Cli binds the properties that
 * carry CommandOption attributes, and the plain properties are flags that code sets itself. The
 * class extends SnowflakeConnectionSettings and implements ISnowflakeCredentialOverrideSettings,
 * so it can be passed wherever connection settings or credential overrides are read. Through that
 * interface, schema and database always read as null.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands.Data;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

[ExcludeFromCodeCoverage]
public class CreateWorkflowCommandSettings<TConfigDto> : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
    where TConfigDto : class
{
    /// <summary>
    /// Null when the option is omitted, so code reading it must treat null as "use the project's
    /// default configuration".
    /// </summary>
    [CommandOption("--config")]
    [Description("Path to the workflow configuration file. If omitted, defaults to the project's default under .scai/config directory.")]
    public string? ConfigPath { get; set; }

    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description("Source database dialect (e.g. sqlserver, redshift, teradata). Overrides the project dialect for orchestrator validation when it matches; required for platform-specific rules when the YAML does not set sourcePlatform. Must agree with the project dialect when a project is present.")]
    public string? SourceLanguage { get; set; }

    [CommandOption("--start-service")]
    [Description("Start (or resume) the SPCS before creating the workflow. Requires --compute-pool.")]
    [DefaultValue(false)]
    public bool StartService { get; set; }

    [CommandOption("-p|--compute-pool")]
    [Description("Name of the compute pool that the data service will run on. Only used with --start-service.")]
    public string? ComputePool { get; set; }

    [CommandOption("--custom-image")]
    [Description("Custom container image path to use instead of auto-resolving the latest. Format: /db/schema/repo/image_name:tag")]
    public string? CustomImage { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    [CommandOption("-w|--watch")]
    [Description("Wait for the workflow to complete. Without this flag, the command returns after the workflow is created.")]
    [DefaultValue(false)]
    public bool Watch { get; set; }

    [CommandOption("--start-worker")]
    [Description("Start a local Data Exchange Worker alongside the workflow. Uses the default source connection for the project dialect and the resolved Snowflake connection. Implies --watch.")]
    [DefaultValue(false)]
    public bool StartWorker { get; set; }

    [CommandOption("--start-orchestrator")]
    [Description("Start a local Data Migration Orchestrator alongside the workflow. Uses the resolved Snowflake connection. Cannot be combined with --start-service. Implies --watch.")]
    [DefaultValue(false)]
    public bool StartOrchestrator { get; set; }

    [CommandOption("--skip-doctor")]
    [Description("Skip the pre-dispatch orchestrator readiness check. By default a bare create-workflow warns (without blocking) when no orchestrator — SPCS or local — is detected for the connection before submitting the workflow.")]
    [DefaultValue(false)]
    public bool SkipDoctor { get; set; }

    /// <summary>
    /// Has no CommandOption attribute, so Spectre never fills it from the command line; it stays
    /// false unless code sets it.
    /// </summary>
    public bool EnvironmentAlreadyPrepared { get; set; }

    // Internal gates, not exposed as CLI parameters.
    public bool Preflight { get; set; }
    public bool PreflightKeepSchema { get; set; }
    public bool Direct { get; set; }
    public bool SkipReports { get; set; }

    /// <summary>
    /// These explicit implementations return null, so code reading these settings through the
    /// override interface never gets a schema or database from them. Code holding the class type
    /// cannot see these two members at all.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}
