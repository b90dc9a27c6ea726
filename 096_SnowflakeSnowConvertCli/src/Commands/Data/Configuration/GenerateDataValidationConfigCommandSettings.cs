/*
 * Declares the options of the data validation generate-config command, bound by
 * Spectre.Console.Cli from each CommandOption template. It mirrors the migration settings, with
 * differences that matter when editing either. Snowflake is listed as a source dialect, and the
 * help text lists no full-replace strategy and no BigQuery export bucket options. The Iceberg
 * switch is named IsIceberg, and the default output path is the validation one. The command turns
 * the synchronization options into generator input through ToSyncOptions. None of the pairing
 * rules in the help text are checked here.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration;

/// <summary>
/// Settings for the 'data validate generate-config' command.
/// </summary>
[ExcludeFromCodeCoverage]
public class GenerateDataValidationConfigCommandSettings : CommandSettings, IDataSyncSettings
{
    /// <summary>
    /// Null when omitted; which dialects still produce a template is decided by
    /// WritesTemplateForSourceLanguage in the command, not here.
    /// </summary>
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description(
        "Source database dialect (e.g. sqlserver, redshift, teradata, oracle, postgresql, snowflake). When provided (outside a project), the command connects to the source database, enumerates tables, and writes a prefilled validation config — except Snowflake, which cannot enumerate tables and writes a template with sourcePlatform: snowflake and targetPlatform: Snowflake. Without a project and without this flag, a bare <PLACEHOLDER> template is written instead. Inside a conversion project this flag is an error — tables come from the code unit registry. For dialects other than Snowflake, requires --source-connection or a configured default source connection."
    )]
    public string? SourceLanguage { get; set; }

    /// <summary>
    /// The pairing rule in the help text is not checked in this class.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description(
        "Name of the source database connection to use (managed via 'scai connection'). Uses the default source connection for the dialect when omitted. Requires --source-language; specifying --source-connection without --source-language is an error."
    )]
    public string? SourceConnection { get; set; }

    [CommandOption("--where <WHERE>")]
    [Description(
        "SQL-like WHERE clause to filter tables from the Code Unit Registry (e.g. \"source.schema = 'public'\"). Run 'scai code where' for syntax reference."
    )]
    public string? Where { get; set; }

    /// <summary>
    /// Passed through ProjectMetadata.ResolveEffectiveAffinity before reaching the generator,
    /// rather than written directly.
    /// </summary>
    [CommandOption("--affinity")]
    [Description(
        "Affinity group for the workflow. The orchestrator only picks up workflows whose affinity matches its own. Supports wildcards (e.g. 'team-*')."
    )]
    public string? Affinity { get; set; }

    /// <summary>
    /// Free text, forwarded both raw as SyncStrategy and inside ToSyncOptions when the command
    /// builds its options.
    /// </summary>
    [CommandOption("--sync-strategy <STRATEGY>")]
    [Description(
        "Synchronization strategy written to the generated config for all tables: 'none' (default; validate every partition), 'checksum' (re-runs validate only partitions whose checksum changed; see --checksum-expression) or 'watermark' (re-runs validate only partitions past --watermark-column; requires --track-modifications and --track-deletions)."
    )]
    public string? SyncStrategy { get; set; }

    [CommandOption("--checksum-expression <EXPRESSION>")]
    [Description(
        "--sync-strategy checksum only: SQL aggregate evaluated per partition to detect changes, instead of the native per-column checksum. Must not contain ';'."
    )]
    public string? ChecksumExpression { get; set; }

    [CommandOption("--watermark-column <COLUMN>")]
    [Description(
        "--sync-strategy watermark only, and required with it: the column (e.g. a last-modified timestamp) whose growth marks new or changed rows, for all tables."
    )]
    public string? WatermarkColumn { get; set; }

    /// <summary>
    /// Nullable, so an omitted flag differs from an explicit false; kept so the written
    /// synchronization block matches the migration config.
    /// </summary>
    [CommandOption("--track-modifications <TRUE|FALSE>")]
    [Description(
        "--sync-strategy watermark only, and required with it: recorded as synchronization.trackModifications so the validation config matches the one 'data migrate generate-config' wrote. Validation only compares data and never modifies the target; the flag does not change which partitions are re-validated."
    )]
    public bool? TrackModifications { get; set; }

    /// <summary>
    /// Same nullable pattern; recorded but, per its help text, not acted on by validation.
    /// </summary>
    [CommandOption("--track-deletions <TRUE|FALSE>")]
    [Description(
        "--sync-strategy watermark only, and required with it: recorded as synchronization.trackDeletions so the validation config matches the one 'data migrate generate-config' wrote. Validation currently ignores it."
    )]
    public bool? TrackDeletions { get; set; }

    /// <summary>
    /// Same option name as in the migration settings but a different role here: it feeds
    /// indexColumnList, and a registry primary key takes precedence over it.
    /// </summary>
    [CommandOption("--primary-key-columns <COLUMNS>")]
    [Description(
        "Comma-separated index columns for all tables (e.g. 'id' or 'order_id,line_no'), written as defaultTableConfiguration.indexColumnList and used to order and match rows in row-level comparison. A table's own primary key from the Code Unit Registry still wins."
    )]
    public string? PrimaryKeyColumns { get; set; }

    /// <summary>
    /// Forwarded unchanged as ExtractionStrategy in the generator options.
    /// </summary>
    [CommandOption("--extraction-strategy <STRATEGY>")]
    [Description(
        "Opt-in extraction strategy written into the generated config. Omit it (or pass 'regular') to keep the default. Other values: unload (Redshift, S3), export_data (BigQuery, GCS), cet_as (SQL Server and Synapse, Azure), write_nos (Teradata; requires --object-store), dbms_cloud (Oracle), cloud_direct (requires --object-store s3|gcs|azure). Bucket, role, stage, prefix, and credential fields are placeholders."
    )]
    public string? ExtractionStrategy { get; set; }

    /// <summary>
    /// Forwarded unchanged as ObjectStore; which strategies need it is not checked here.
    /// </summary>
    [CommandOption("--object-store <STORE>")]
    [Description(
        "Object store for --extraction-strategy cloud_direct or write_nos: s3, gcs, or azure. unload implies S3, export_data implies GCS, and cet_as implies Azure, so those strategies do not take this option. cloud_direct writes [connections.target.s3] with bucket_name, prefix, region_name, and access key placeholders, [connections.target.gcs] with bucket_name, prefix, project_id, and a service-account file path, or [connections.target.blob] with container_name, prefix, account_name, and a credential. write_nos sets write_nos_location_scheme to /s3/, /gs/, or /az/."
    )]
    public string? ObjectStore { get; set; }

    /// <summary>
    /// Bound from --target-database into Database, which BuildOptions passes on as an explicit
    /// value beside the project's default target database.
    /// </summary>
    [CommandOption("-d|--target-database <TARGET_DATABASE>")]
    [Description(
        "Set the target database for all tables in the generated config, overriding the database names recorded in the Code Unit Registry. Useful when the deploy target database differs."
    )]
    public string? Database { get; set; }

    /// <summary>
    /// Same pattern for the schema: an explicit value is passed beside the default schema from
    /// ResolveProjectTargetDefaults.
    /// </summary>
    [CommandOption("--target-schema <TARGET_SCHEMA>")]
    [Description(
        "Set the target schema for all tables in the generated config, overriding the schema names recorded in the Code Unit Registry. Useful when the deploy target schema differs (e.g. SQL Server keeps the source 'dbo' schema)."
    )]
    public string? Schema { get; set; }

    /// <summary>
    /// The command reads this through its bindings accessor, and BuildOptions passes the resolved
    /// target and source bindings to the generator, not this raw text.
    /// </summary>
    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description(
        "A filesystem path, or a name listed under database_bindings in .scai/config/project.local.yml. The file is the database-bindings.yaml written by a bindable-format conversion. Resolves each table's target database from its 'snow:' section and its source database from its 'source:' section, so the config names the databases 'scai code deploy --database-bindings' deployed to. The target half is overridden by --target-database."
    )]
    public string? DatabaseBindingsPath { get; set; }

    [CommandOption("-y|--yes")]
    [Description("Skip the confirmation prompt.")]
    public bool Yes { get; set; }

    /// <summary>
    /// Named IsIceberg here, and the command forwards it as the Iceberg option; the migration
    /// settings use Iceberg for the same switch.
    /// </summary>
    [CommandOption("--iceberg")]
    [Description(
        "Validate against Snowflake Iceberg tables instead of native tables. Writes tableType iceberg plus icebergSpec, storageMode, and loadMode onto the default table configuration so geometry/geography (and other semi-structured) columns are normalized the same on both sides of the comparison. The three values are copied from the migration config when one is found, or written as <ICEBERG_SPEC>, <STORAGE_MODE>, and <LOAD_MODE> placeholders to fill in (spec v2 or v3 with compatible, or v3 with native; load mode ADD_FILES_COPY or FULL_INGEST)."
    )]
    public bool IsIceberg { get; set; }

    /// <summary>
    /// Attribute and initializer share one constant, so the help text and an unbound instance
    /// agree; the command reads it through GetOutputFromSettings.
    /// </summary>
    [CommandOption("-o|--output")]
    [Description("Output file path for the generated YAML configuration.")]
    [DefaultValue(CliConstants.DefaultDataValidationConfigPath)]
    public string Output { get; set; } = CliConstants.DefaultDataValidationConfigPath;
}
