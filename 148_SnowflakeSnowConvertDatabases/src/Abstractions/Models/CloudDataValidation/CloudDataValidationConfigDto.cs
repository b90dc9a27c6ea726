/*
 * Describes the cloud data validation settings as Newtonsoft.Json DTOs whose snake_case property
 * names fix the wire format. CloudDataValidationConfigDto is the root. It holds the platform and
 * database choices, global validation and comparison settings, name mappings, defaults shared by
 * all tables, and entries of TableValidationConfigDto for tables, views and objects. Most members
 * are nullable, so a key absent from the JSON stays null and can be told apart from an explicit
 * false or zero.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

public class CloudDataValidationConfigDto : WorkflowConfigDto
{
    /// <summary>
    /// Used as the TargetPlatform initializer, so a document without a target_platform key
    /// deserializes with this value.
    /// </summary>
    public const string DefaultTargetPlatform = "Snowflake";

    /// <summary>
    /// Required.Always makes deserialization throw when source_platform is missing or null; it is
    /// the only key in this file marked as required.
    /// </summary>
    [JsonProperty(PropertyName = "source_platform", Required = Required.Always)]
    public required string SourcePlatform { get; set; }

    [JsonProperty(PropertyName = "target_platform")]
    public string TargetPlatform { get; set; } = DefaultTargetPlatform;

    [JsonProperty(PropertyName = "target_database")]
    public string? TargetDatabase { get; set; }

    [JsonProperty(PropertyName = "affinity")]
    public string? Affinity { get; set; }

    /// <summary>
    /// These are the global validation switches; TableConfigurationBaseDto carries the same type
    /// again for each table.
    /// </summary>
    [JsonProperty(PropertyName = "validation_configuration")]
    public ValidationConfigurationDto? ValidationConfiguration { get; set; }

    [JsonProperty(PropertyName = "comparison_configuration")]
    public ComparisonConfigurationDto? ComparisonConfiguration { get; set; }

    [JsonProperty(PropertyName = "database_mappings")]
    public Dictionary<string, string>? DatabaseMappings { get; set; }

    [JsonProperty(PropertyName = "schema_mappings")]
    public Dictionary<string, string>? SchemaMappings { get; set; }

    [JsonProperty(PropertyName = "default_table_configuration")]
    public DefaultTableConfigurationDto? DefaultTableConfiguration { get; set; }

    [JsonProperty(PropertyName = "tables")]
    public TableValidationConfigDto[]? Tables { get; set; }

    [JsonProperty(PropertyName = "views")]
    public TableValidationConfigDto[]? Views { get; set; }

    [JsonProperty(PropertyName = "objects")]
    public TableValidationConfigDto[]? Objects { get; set; }

    [JsonProperty(PropertyName = "hash_md5_function")]
    public string? HashMd5Function { get; set; }
}

public class ComparisonConfigurationDto
{
    [JsonProperty(PropertyName = "tolerance")]
    public double? Tolerance { get; set; }
}

public class ValidationConfigurationDto
{
    [JsonProperty(PropertyName = "schema_validation")]
    public bool? SchemaValidation { get; set; }

    [JsonProperty(PropertyName = "metrics_validation")]
    public bool? MetricsValidation { get; set; }

    [JsonProperty(PropertyName = "row_validation")]
    public bool? RowValidation { get; set; }

    /// <summary>
    /// JsonIgnore keeps this out of JSON reading and writing, so it holds only a value assigned in
    /// code.
    /// </summary>
    [JsonIgnore]
    public string? RowValidationMode { get; set; }

    [JsonProperty(PropertyName = "continue_on_failure")]
    public bool? ContinueOnFailure { get; set; }

    /// <summary>
    /// The same key also exists on TableConfigurationBaseDto, so a limit can be given globally here
    /// and for each table there.
    /// </summary>
    [JsonProperty(PropertyName = "max_failed_rows_number")]
    public int? MaxFailedRowsNumber { get; set; }

    [JsonProperty(PropertyName = "early_stop_check_interval_minutes")]
    public int? EarlyStopCheckIntervalMinutes { get; set; }

    [JsonProperty(PropertyName = "include_lob_columns_in_row_validation")]
    public bool? IncludeLobColumnsInRowValidation { get; set; }

    [JsonProperty(PropertyName = "extraction")]
    public ValidationExtractionDto? Extraction { get; set; }
}

/// <summary>
/// Nested under ValidationConfigurationDto.Extraction; both settings are free-form strings, and
/// this class lists no accepted values for them.
/// </summary>
public class ValidationExtractionDto
{
    [JsonProperty(PropertyName = "strategy")]
    public string? Strategy { get; set; }

    [JsonProperty(PropertyName = "external_stage")]
    public string? ExternalStage { get; set; }
}

/// <summary>
/// Referenced from TableConfigurationBaseDto.IcebergConfig, so Iceberg settings attach to a table
/// entry rather than to the root config.
/// </summary>
public class IcebergConfigDto
{
    [JsonProperty(PropertyName = "catalog")]
    public string? Catalog { get; set; }

    [JsonProperty(PropertyName = "external_volume")]
    public string? ExternalVolume { get; set; }

    [JsonProperty(PropertyName = "base_location_prefix")]
    public string? BaseLocationPrefix { get; set; }

    [JsonProperty(PropertyName = "catalog_table_name")]
    public string? CatalogTableName { get; set; }

    [JsonProperty(PropertyName = "catalog_sync")]
    public string? CatalogSync { get; set; }

    [JsonProperty(PropertyName = "source_data_stage")]
    public string? SourceDataStage { get; set; }

    [JsonProperty(PropertyName = "migration_strategy")]
    public string? MigrationStrategy { get; set; }

    [JsonProperty(PropertyName = "iceberg_spec")]
    public string? IcebergSpec { get; set; }

    [JsonProperty(PropertyName = "storage_mode")]
    public string? StorageMode { get; set; }

    /// <summary>
    /// Like the other flags here it is a nullable bool, so leaving the key out yields null rather
    /// than false.
    /// </summary>
    [JsonProperty(PropertyName = "external_engine_access")]
    public bool? ExternalEngineAccess { get; set; }

    [JsonProperty(PropertyName = "load_mode")]
    public string? LoadMode { get; set; }

    [JsonProperty(PropertyName = "post_load_optimize")]
    public bool? PostLoadOptimize { get; set; }
}
