/*
 * Declares the options of the data migration generate-config command, bound by Spectre.Console.Cli
 * from each CommandOption template. The properties only carry values. The rules written in the
 * help text are not enforced in this class, such as --source-connection needing --source-language
 * or watermark needing both tracking flags. The synchronization options also fulfil the
 * IDataSyncSettings contract. The validation settings declare a near copy of this option set, so
 * the two stay in step only if they are edited together.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration;

/// <summary>
/// Settings for the 'data migrate generate-config' command.
/// </summary>
[ExcludeFromCodeCoverage]
public class GenerateDataMigrationConfigCommandSettings : CommandSettings, IDataSyncSettings
{
    /// <summary>
    /// Null when omitted; its presence, together with whether a project is open, decides between
    /// the live-source and template modes described in its help.
    /// </summary>
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description(
        "Source database dialect (e.g. sqlserver, redshift, teradata, oracle, postgresql, bigquery). When provided (outside a project), the command connects to the source database, enumerates tables, and writes a prefilled migration config. Without a project and without this flag, a bare <PLACEHOLDER> template is written instead. Inside a project this flag is an error — tables come from the code unit registry. Requires --source-connection or a configured default source connection for the dialect."
    )]
    public string? SourceLanguage { get; set; }

    /// <summary>
    /// Only meaningful with SourceLanguage set; the pairing rule lives in the help text and is not
    /// checked here.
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
    /// Plain string; wildcard patterns such as 'team-*' are stored as typed.
    /// </summary>
    [CommandOption("--affinity")]
    [Description(
        "Affinity group for the workflow. The orchestrator only picks up workflows whose affinity matches its own. Supports wildcards (e.g. 'team-*')."
    )]
    public string? Affinity { get; set; }

    /// <summary>
    /// Free text, so an unknown strategy name is not rejected when the options are bound.
    /// </summary>
    [CommandOption("--sync-strategy <STRATEGY>")]
    [Description(
        "Synchronization strategy written to the generated config for all tables: 'none' (default; one-shot full load), 'full-replace' (like 'none' but deletes the target partition before loading, so a re-run overwrites instead of appending), 'checksum' (re-runs reload only partitions whose checksum changed; see --checksum-expression) or 'watermark' (re-runs load only rows past --watermark-column; requires --track-modifications and --track-deletions)."
    )]
    public string? SyncStrategy { get; set; }

    [CommandOption("--checksum-expression <EXPRESSION>")]
    [Description(
        "--sync-strategy checksum only: SQL aggregate evaluated per partition to detect changes, instead of the native per-column checksum. Must not contain ';'."
    )]
    public string? ChecksumExpression { get; set; }

    /// <summary>
    /// Applies to every table alike; this option cannot give different columns to different tables.
    /// </summary>
    [CommandOption("--watermark-column <COLUMN>")]
    [Description(
        "--sync-strategy watermark only, and required with it: the column (e.g. a last-modified timestamp) whose growth marks new or changed rows, for all tables."
    )]
    public string? WatermarkColumn { get; set; }

    /// <summary>
    /// Nullable, so an omitted flag (null) differs from an explicit false, which lets a flag
    /// required with watermark be detected as missing.
    /// </summary>
    [CommandOption("--track-modifications <TRUE|FALSE>")]
    [Description(
        "--sync-strategy watermark only, and required with it: 'true' updates target rows that changed in the source (matched by primary key), 'false' only appends new rows."
    )]
    public bool? TrackModifications { get; set; }

    /// <summary>
    /// Same nullable pattern as TrackModifications, for the same reason.
    /// </summary>
    [CommandOption("--track-deletions <TRUE|FALSE>")]
    [Description(
        "--sync-strategy watermark only, and required with it: 'true' removes target rows deleted from the source (matched by primary key), 'false' keeps them."
    )]
    public bool? TrackDeletions { get; set; }

    /// <summary>
    /// Holds the raw comma-separated text; it is not split into columns here.
    /// </summary>
    [CommandOption("--primary-key-columns <COLUMNS>")]
    [Description(
        "Comma-separated primary key columns for all tables (e.g. 'id' or 'order_id,line_no'), used to match rows for --track-modifications/--track-deletions. Omit it to use each table's primary key from the Code Unit Registry, or let the orchestrator infer it."
    )]
    public string? PrimaryKeyColumns { get; set; }

    /// <summary>
    /// Null and 'regular' both keep the default, as the help text says; the value is not checked
    /// against the listed names here.
    /// </summary>
    [CommandOption("--extraction-strategy <STRATEGY>")]
    [Description(
        "Opt-in extraction strategy written into the generated config. Omit it (or pass 'regular') to keep the default. Other values: unload (Redshift, S3), export_data (BigQuery, GCS), cet_as (SQL Server and Synapse, Azure), write_nos (Teradata; requires --object-store), dbms_cloud (Oracle), cloud_direct (requires --object-store s3|gcs|azure). Bucket, role, stage, prefix, and credential fields are placeholders."
    )]
    public string? ExtractionStrategy { get; set; }

    [CommandOption("--object-store <STORE>")]
    [Description(
        "Object store for --extraction-strategy cloud_direct or write_nos: s3, gcs, or azure. unload implies S3, export_data implies GCS, and cet_as implies Azure, so those strategies do not take this option. cloud_direct writes [connections.target.s3] with bucket_name, prefix, region_name, and access key placeholders, [connections.target.gcs] with bucket_name, prefix, project_id, and a service-account file path, or [connections.target.blob] with container_name, prefix, account_name, and a credential. write_nos sets write_nos_location_scheme to /s3/, /gs/, or /az/."
    )]
    public string? ObjectStore { get; set; }

    [CommandOption("--export-data-gcs-bucket <BUCKET>")]
    [Description(
        "BigQuery only: GCS bucket (no gs://) that EXPORT DATA extraction writes to. Written to the config as exportDataGcsBucket, which 'data migrate start' copies into the worker config. The extraction.externalStage must point at the same bucket."
    )]
    public string? ExportDataGcsBucket { get; set; }

    [CommandOption("--export-data-gcs-prefix <PREFIX>")]
    [Description(
        "BigQuery only: path inside --export-data-gcs-bucket that EXPORT DATA writes under. Written to the config as exportDataGcsPrefix."
    )]
    public string? ExportDataGcsPrefix { get; set; }

    /// <summary>
    /// Bound from --target-database although the property is named Database; code reading the
    /// settings sees only the property name.
    /// </summary>
    [CommandOption("-d|--target-database <TARGET_DATABASE>")]
    [Description(
        "Set the target database for all tables in the generated config, overriding the database names recorded in the Code Unit Registry. Useful when the deploy target database differs."
    )]
    public string? Database { get; set; }

    /// <summary>
    /// Likewise bound from --target-schema into a property named Schema.
    /// </summary>
    [CommandOption("--target-schema <TARGET_SCHEMA>")]
    [Description(
        "Set the target schema for all tables in the generated config, overriding the schema names recorded in the Code Unit Registry. Useful when the deploy target schema differs (e.g. SQL Server keeps the source 'dbo' schema)."
    )]
    public string? Schema { get; set; }

    /// <summary>
    /// Holds either a path or a configured name; which of the two it is is not decided here.
    /// </summary>
    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description(
        "A filesystem path, or a name listed under database_bindings in .scai/config/project.local.yml. The file is the database-bindings.yaml written by a bindable-format conversion. Resolves each table's target database from its 'snow:' section and its source database from its 'source:' section, so the config names the databases 'scai code deploy --database-bindings' deployed to. The target half is overridden by --target-database."
    )]
    public string? DatabaseBindingsPath { get; set; }

    /// <summary>
    /// Defaults to false, so the confirmation prompt appears unless -y is passed.
    /// </summary>
    [CommandOption("-y|--yes")]
    [Description("Skip the confirmation prompt.")]
    public bool Yes { get; set; }

    /// <summary>
    /// Named Iceberg here but IsIceberg in the validation settings, so shared code cannot read both
    /// through one member name.
    /// </summary>
    [CommandOption("--iceberg")]
    [Description(
        "Target Snowflake Iceberg tables instead of native tables. Supported for SQL Server, Redshift, Teradata, Azure Synapse, BigQuery, and PostgreSQL sources only (PostgreSQL: cloud_direct, icebergSpec v2, storageMode compatible, loadMode ADD_FILES_COPY). Writes icebergSpec as <ICEBERG_SPEC>, storageMode as <STORAGE_MODE>, and loadMode as <LOAD_MODE> to fill in before create-workflow (spec v2 or v3 with compatible, or v3 with native; load mode ADD_FILES_COPY or FULL_INGEST). Emits a Snowflake-managed catalog. externalVolume, baseLocationPrefix, and externalStage are also placeholders. native with icebergSpec v2 and externalEngineAccess are rejected. Requires a cloud --extraction-strategy (regular is rejected, since Iceberg loads from external cloud storage)."
    )]
    public bool Iceberg { get; set; }

    /// <summary>
    /// The DefaultValue attribute and the initializer name the same constant, so the help text and
    /// an instance created without binding report the same default path.
    /// </summary>
    [CommandOption("-o|--output")]
    [Description("Output file path for the generated YAML configuration.")]
    [DefaultValue(CliConstants.DefaultDataMigrationConfigPath)]
    public string Output { get; set; } = CliConstants.DefaultDataMigrationConfigPath;
}
