using System.Diagnostics.CodeAnalysis;
using System.Text;
using Snowflake.SnowConvert.Databases.Abstractions;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

[ExcludeFromCodeCoverage]
public class ProjectMetadata : IProjectDefaultsTarget
{
    /// <summary>
    /// Written into schema_version; the property itself is not omitted when null.
    /// </summary>
    public const string CurrentSchemaVersion = "1.0";
    [YamlMember(Alias = "schema_version")]
    public string? SchemaVersion { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier for this project assessment.
    /// </summary>
    [YamlMember(Alias = "project_id")]
    public required string ProjectId { get; set; }

    /// <summary>
    /// Gets or sets the user-friendly project name.
    /// </summary>
    [YamlMember(Alias = "project_name")]
    public required string Name { get; set; }

    /// <summary>
    /// Typed source dialect for schema/object discovery and source compatibility.
    /// Serialized as source_language for compatibility with SC44 (SnowConvert).
    /// </summary>
    [YamlMember(Alias = "source_language")]
    public required SourceDialect SourceDialect { get; set; }

    /// <summary>
    /// Identifier of the local source connection this project was created with
    /// (matches a key in connections.yml).
    /// </summary>
    [YamlMember(Alias = "source_connection", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SourceConnection { get; set; }

    [YamlMember(Alias = "created_by")]
    public string? CreatedBy { get; set; }

    [YamlMember(Alias = "created_at")]
    public DateTime CreatedAt { get; set; }

    [YamlMember(Alias = "description", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Description { get; set; }

    /// <summary>
    /// Cloud project ID for advertisement. Auto-assigned by Cloud Inventory if not set.
    /// </summary>
    [YamlMember(Alias = "cloud_project_id", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? CloudProjectId { get; set; }

    /// <summary>
    /// Per-environment connection overrides for multi-environment support.
    /// Keys are environment names (e.g., "uat", "prod"), values are per-env settings.
    /// </summary>
    [YamlMember(Alias = "environments", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public Dictionary<string, EnvironmentConfig>? Environments { get; set; }

    /// <summary>
    /// Named connection in connections.yml used to connect to Snowflake.
    /// </summary>
    [YamlMember(Alias = "snowflake_connection", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeConnection { get; set; }

    /// <summary>
    /// Default Snowflake warehouse for migration operations.
    /// </summary>
    [YamlMember(Alias = "snowflake_warehouse", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeWarehouse { get; set; }

    /// <summary>
    /// Default Snowflake database. For no-database platforms (e.g., PostgreSQL),
    /// set per-environment via environments.{name}.snowflake_database.
    /// </summary>
    [YamlMember(Alias = "snowflake_database", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeDatabase { get; set; }

    /// <summary>
    /// Default Snowflake schema where converted objects are deployed.
    /// For no-database platforms (e.g., PostgreSQL), set per-environment via
    /// environments.{name}.snowflake_schema.
    /// </summary>
    [YamlMember(Alias = "snowflake_schema", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeSchema { get; set; }

    /// <summary>
    /// Optional Snowflake role override for all migration operations.
    /// Falls back to connection settings if not specified.
    /// </summary>
    [YamlMember(Alias = "snowflake_role", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeRole { get; set; }

    /// <summary>
    /// Default affinity for telemetry operations.
    /// </summary>
    [YamlMember(Alias = "default_affinity", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? DefaultAffinity { get; set; }

    /// <summary>
    /// Dedicated Snowflake warehouse for running telemetry and instrumentation queries,
    /// to avoid impacting production workloads or results.
    /// </summary>
    [YamlMember(Alias = "snowflake_ingest_warehouse", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeIngestWarehouse { get; set; }

    /// <summary>
    /// ETL package source directory for cloud submission (migration-type projects only).
    /// Absolute path to the root directory containing ETL package files.
    /// </summary>
    [YamlMember(Alias = "etl_source_path", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? EtlSourcePath { get; set; }

    /// <summary>
    /// ETL migration target for cloud submission (migration-type projects only).
    /// Valid values: CrossCutting, ScriptsOnly, ScriptsPlatformSpecific.
    /// </summary>
    [YamlMember(Alias = "etl_target", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? EtlTarget { get; set; }

    /// <summary>
    /// ETL scripting platforms for cloud submission (migration-type projects only).
    /// Required when EtlTarget is ScriptsPlatformSpecific. Valid values: Python, Shell.
    /// </summary>
    [YamlMember(Alias = "etl_scripting_platforms", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public List<string>? EtlScriptingPlatforms { get; set; }

    /// <summary>
    /// Explicit project type declared in metadata.yaml.
    /// When absent (null), the effective type defaults by source dialect.
    /// </summary>
    [YamlMember(Alias = "project_type", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public ProjectType? ProjectType { get; set; }

    [YamlIgnore]
    public ProjectType EffectiveProjectType => ProjectType ?? (
        SourceDialect.SupportsNewProjectStructure()
            ? Models.ProjectType.Full
            : Models.ProjectType.CodeConversionOnly
    );

    [YamlIgnore]
    public bool IsCodeConversionOnly => EffectiveProjectType == Models.ProjectType.CodeConversionOnly;

    /// <summary>
    /// Whether S3-based cloud status monitoring is enabled for this project.
    /// When false (default), only the simple uploaded/processed/errored status
    /// will be reported to the cloud. When true, detailed EMR cluster state,
    /// step progress (X/Y phases), elapsed time, and error details will also
    /// be reported, sourced from s3://project-bucket/execution/.
    /// </summary>
    [YamlMember(Alias = "enable_cloud_status", DefaultValuesHandling = DefaultValuesHandling.OmitDefaults)]
    public bool EnableCloudStatus { get; set; }

    [YamlIgnore]
    public bool HasAnyOverrides =>
        !string.IsNullOrEmpty(SnowflakeWarehouse)
        || !string.IsNullOrEmpty(SnowflakeDatabase)
        || !string.IsNullOrEmpty(SnowflakeSchema)
        || !string.IsNullOrEmpty(SnowflakeRole);

    /// <summary>
    /// Effective affinity for this project: the explicit <see cref="DefaultAffinity"/> when
    /// one is set, otherwise the default derived from <see cref="Name"/> and <see cref="ProjectId"/>.
    /// </summary>
    [YamlIgnore]
    public string EffectiveDefaultAffinity =>
        string.IsNullOrWhiteSpace(DefaultAffinity)
            ? DeriveDefaultAffinity(Name, ProjectId)
            : DefaultAffinity;

    /// <summary>
    /// Derives a readable default affinity of the form <c>&lt;slug&gt;-&lt;8-hex&gt;</c>:
    /// a slugified project <paramref name="name"/> for human readability plus the first 8 hex
    /// digits of the project id's UUID part, making the boundary explicit.
    /// </summary>
    public static string DeriveDefaultAffinity(string name, string projectId)
    {
        return $"{Slugify(name)}-{ShortHexId(projectId)}";
    }

    private static string Slugify(string name)
    {
        // Names with no letters or digits, such as "!!!", also end up as "project".
        if (string.IsNullOrWhiteSpace(name)) return "project";
        var sb = new StringBuilder(name.Length);
        var lastWasDash = false;
        // Only ASCII letters and digits are kept; each run of other characters, including
        // non-ASCII letters, collapses to one dash.
        foreach (var c in name.Trim().ToLowerInvariant())
        {
            if (c is >= 'a' and <= 'z' || c is >= '0' and <= '9')
            {
                sb.Append(c);
                lastWasDash = false;
            }
            else if (!lastWasDash)
            {
                sb.Append('-');
                lastWasDash = true;
            }
        }
        // Removes a dash left by leading or trailing punctuation.
        var slug = sb.ToString().Trim('-');
        return string.IsNullOrEmpty(slug) ? "project" : slug;
    }

    private static string ShortHexId(string? projectId)
    {
        // The prefix is stripped before scanning, otherwise its A, E and other hex letters would
        // be taken as id digits.
        var uuidPart = !string.IsNullOrEmpty(projectId) && projectId.StartsWith("MIGRATION_PROJECT_", StringComparison.Ordinal)
            ? projectId["MIGRATION_PROJECT_".Length..]
            : projectId ?? string.Empty;
        var sb = new StringBuilder(8);
        foreach (var c in uuidPart)
        {
            // Dashes and other non-hex characters are skipped, so the 8 digits may span UUID
            // groups.
            if (Uri.IsHexDigit(c))
            {
                sb.Append(char.ToLowerInvariant(c));
                if (sb.Length == 8) break;
            }
        }
        // Short ids are right-padded with zeros, e.g. "ab1" becomes "ab100000"; a null or empty id
        // gives "00000000".
        return sb.Length == 8 ? sb.ToString() : sb.Append("00000000").ToString()[..8];
    }
}

/// <summary>
/// Single source of truth for resolving an effective project affinity. Takes
/// <see cref="ProjectMetadata"/> as a parameter so that callers which cannot reach
/// the project metadata at construction time can resolve it later.
/// </summary>
public static class ProjectMetadataAffinityExtensions
{
    /// <summary>
    /// Returns <paramref name="explicitAffinity"/> when non-empty, otherwise the
    /// metadata's <see cref="ProjectMetadata.EffectiveDefaultAffinity"/>
    /// (<see langword="null"/> when <paramref name="metadata"/> is <see langword="null"/>).
    /// </summary>
    public static string? ResolveEffectiveAffinity(this ProjectMetadata? metadata, string? explicitAffinity)
    {
        // A whitespace-only explicit value is ignored in favour of the metadata default.
        if (!string.IsNullOrWhiteSpace(explicitAffinity)) return explicitAffinity;
        return metadata?.EffectiveDefaultAffinity;
    }
}
