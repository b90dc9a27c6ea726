#nullable enable

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

/// <summary>
/// The stored etl platform strings, which must match existing project files.
/// </summary>
public static class EtlPlatformValues
{
    public const string Informatica = "informatica";
    public const string Ssis = "ssis";
}

/// <summary>
/// Values for etl_target. Output promotion writes the reporting snapshot only for Dbt.
/// </summary>
public static class EtlTargetValues
{
    public const string Dbt = "dbt";
    public const string SnowflakeScripting = "snowflake_scripting";
}

/// <summary>
/// Project variant, where CodeConversionOnly covers projects that are only converted.
/// </summary>
public enum ProjectType
{
    Full,
    CodeConversionOnly,
}

/// <summary>YamlDotNet key aliases for <see cref="ProjectMetadata"/> / local-environment YAML files.</summary>
public static class ProjectYamlAliases
{
    /// <summary>
    /// These keys are read from existing YAML files, so renaming one orphans values already stored
    /// under it.
    /// </summary>
    public const string SchemaVersion = "schema_version";
    public const string ProjectId = "project_id";
    public const string ProjectName = "project_name";
    public const string SourceLanguage = "source_language";
    public const string SourceConnection = "source_connection";
    public const string CreatedBy = "created_by";
    public const string CreatedAt = "created_at";
    public const string Description = "description";
    public const string CloudProjectId = "cloud_project_id";
    public const string Environments = "environments";

    public const string SnowflakeConnection = "snowflake_connection";
    public const string SnowflakeWarehouse = "snowflake_warehouse";
    public const string SnowflakeDatabase = "snowflake_database";
    public const string SnowflakeSchema = "snowflake_schema";
    public const string SnowflakeRole = "snowflake_role";
    public const string SnowflakeIngestWarehouse = "snowflake_ingest_warehouse";
    public const string DefaultAffinity = "default_affinity";

    public const string EtlSourcePath = "etl_source_path";
    public const string EtlTarget = "etl_target";
    public const string EtlScriptingPlatforms = "etl_scripting_platforms";

    public const string ProjectType = "project_type";
    public const string EnableCloudStatus = "enable_cloud_status";

    /// <summary>
    /// YAML mapping key for the project's database bindings — the union of the
    /// committed <c>database_bindings:</c> share (shared/project.yaml) and the
    /// gitignored <c>databases:</c> override (local/project.local.yaml), merged at
    /// the read seam. The two keys are deliberately asymmetric: the shared key says
    /// "bindings"; the local override keeps the historical "databases" name its
    /// pre-split write path already used.
    /// </summary>
    public const string DatabaseBindings = "database_bindings";
}
