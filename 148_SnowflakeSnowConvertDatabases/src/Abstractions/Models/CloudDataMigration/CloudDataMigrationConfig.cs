/*
 * Defines the JSON shape of a cloud data migration configuration. The root DTO adds to the
 * inherited workflow settings a required tables array, an optional default table configuration,
 * comparison tolerances, hashing and export options. Nested DTOs describe each table's source and
 * target identifiers, partitioning, type mappings, custom transforms, synchronization, extraction
 * and Iceberg options. ApplyScaiEdits, which overrides the base class's hook, edits a JObject form
 * of the document in place: it strips sourcePlatform, writes the preflight flags, and rewrites
 * boolean or "true"/"false" resetPartitions values as "enabled"/"disabled". Properties marked
 * NullValueHandling.Ignore are left out of the JSON whenever they are null.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Serializable form of the cloud data migration workflow configuration.
/// Property names are written in camelCase.
/// </summary>
public class CloudDataMigrationConfigDto : WorkflowConfigDto
{
    /// <summary>
    /// Public key name so other code can refer to the same JSON key. ApplyScaiEdits deletes this
    /// key from the edited document.
    /// </summary>
    public const string SourcePlatformKey = "sourcePlatform";
    private const string PreflightKey = "preflight";
    private const string PreflightKeepSchemaKey = "preflightKeepSchema";
    private const string DefaultTableConfigurationKey = "defaultTableConfiguration";
    private const string TablesKey = "tables";
    private const string ResetPartitionsKey = "resetPartitions";
    /// <summary>
    /// Both aliases are compared with the lowercased, invariant-culture text of the value. A JSON
    /// boolean true prints as "True" and lowers to "true", so booleans and strings reach the same
    /// case.
    /// </summary>
    private const string ResetPartitionsTrueAlias = "true";
    private const string ResetPartitionsFalseAlias = "false";
    /// <summary>
    /// Replacement strings written back for the true and false aliases respectively.
    /// </summary>
    private const string ResetPartitionsEnabled = "enabled";
    private const string ResetPartitionsDisabled = "disabled";

    /// <summary>
    /// Each step touches a different key. Preflight and PreflightKeepSchema are written only when
    /// they have a value, so a null leaves whatever the document already holds at those keys.
    /// </summary>
    protected override void ApplyScaiEdits(JObject document)
    {
        // Removed whatever its value. After this step the edited document has no sourcePlatform
        // key.
        document.Remove(SourcePlatformKey);
        if (Preflight is { } preflight)
        {
            // The implicit bool-to-JToken conversion stores a JSON boolean, not a string.
            document[PreflightKey] = preflight;
        }
        if (PreflightKeepSchema is { } preflightKeepSchema)
        {
            document[PreflightKeepSchemaKey] = preflightKeepSchema;
        }
        // resetPartitions may arrive as a boolean or a "true"/"false" string;
        // normalize both to "enabled"/"disabled".
        NormalizeResetPartitions(document[DefaultTableConfigurationKey] as JObject);
        // A tables value that is not an array is skipped. Inside the array only object entries are
        // normalized, so null or scalar entries pass through unchanged.
        if (document[TablesKey] is JArray tables)
        {
            foreach (var table in tables.OfType<JObject>())
            {
                NormalizeResetPartitions(table);
            }
        }
    }

    /// <summary>
    /// Returns early in four cases: the table is null, the key is missing, the value is not a
    /// scalar JValue (for example an object or array), or the value is JSON null. Otherwise the
    /// text is lowercased and matched. Boolean false becomes "False", then "false", then
    /// "disabled"; the string "TRUE" becomes "true", then "enabled". Any other text, including
    /// "enabled" itself or "yes", maps to null and stays as it was, so running this twice changes
    /// nothing more.
    /// </summary>
    private static void NormalizeResetPartitions(JObject? table)
    {
        if (table?[ResetPartitionsKey] is not JValue jValue || jValue.Value is null)
        {
            return;
        }
        var normalized = jValue.ToString(CultureInfo.InvariantCulture).ToLowerInvariant() switch
        {
            ResetPartitionsTrueAlias => ResetPartitionsEnabled,
            ResetPartitionsFalseAlias => ResetPartitionsDisabled,
            _ => null
        };
        if (normalized is not null)
        {
            table[ResetPartitionsKey] = normalized;
        }
    }

    /// <summary>
    /// Required.Always makes Json.NET reject JSON where tables is missing or null, and it also
    /// throws when serializing a null Tables.
    /// </summary>
    [JsonProperty(PropertyName = "tables", Required = Required.Always)]
    public TableMigrationConfigDto[] Tables { get; set; }

    [JsonProperty(PropertyName = "defaultTableConfiguration")]
    public TableMigrationConfigDto? DefaultTableConfiguration { get; set; }

    [JsonProperty(PropertyName = "affinity")]
    public string Affinity { get; set; }

    [JsonProperty(PropertyName = "comparisonConfiguration", NullValueHandling = NullValueHandling.Ignore)]
    public MigrationComparisonConfigurationDto? ComparisonConfiguration { get; set; }

    [JsonProperty(PropertyName = "hashMd5Function", NullValueHandling = NullValueHandling.Ignore)]
    public string? HashMd5Function { get; set; }

    [JsonProperty(PropertyName = "schemaVersion")]
    public string SchemaVersion { get; set; }

    /// <summary>
    /// ShouldSerializeSourcePlatform below always returns false. Json.NET therefore never writes
    /// this property, even though it still reads it from input, and the NullValueHandling setting
    /// has no effect on output.
    /// </summary>
    [JsonProperty(PropertyName = "sourcePlatform", NullValueHandling = NullValueHandling.Ignore)]
    public string? SourcePlatform { get; set; }

    public bool ShouldSerializeSourcePlatform() => false;

    /// <summary>
    /// Null means unset. The property is omitted from JSON, and ApplyScaiEdits leaves the
    /// document's preflight key untouched.
    /// </summary>
    [JsonProperty(PropertyName = "preflight", NullValueHandling = NullValueHandling.Ignore)]
    public bool? Preflight { get; set; }

    [JsonProperty(PropertyName = "preflightKeepSchema", NullValueHandling = NullValueHandling.Ignore)]
    public bool? PreflightKeepSchema { get; set; }

    [JsonProperty(PropertyName = "exportDataGcsBucket", NullValueHandling = NullValueHandling.Ignore)]
    public string? ExportDataGcsBucket { get; set; }

    [JsonProperty(PropertyName = "exportDataGcsPrefix", NullValueHandling = NullValueHandling.Ignore)]
    public string? ExportDataGcsPrefix { get; set; }
}

/// <summary>
/// Per-table settings, used both for each entry of the root's tables array and for its default
/// table configuration. No member is required.
/// </summary>
public class TableMigrationConfigDto
{
    [JsonProperty(PropertyName = "source")]
    public TableIdentifierDto? Source { get; set; }

    [JsonProperty(PropertyName = "target")]
    public TableIdentifierDto? Target { get; set; }

    [JsonProperty(PropertyName = "columnNamesToPartitionBy")]
    public string[]? ColumnNamesToPartitionBy { get; set; }

    [JsonProperty(PropertyName = "columnTypeMappings")]
    public ColumnTypeMappingDto[]? ColumnTypeMappings { get; set; }

    [JsonProperty(PropertyName = "customColumnTransforms", NullValueHandling = NullValueHandling.Ignore)]
    public CustomColumnTransformDto[]? CustomColumnTransforms { get; set; }

    [JsonProperty(PropertyName = "primaryKeyColumns")]
    public string[]? PrimaryKeyColumns { get; set; }

    [JsonProperty(PropertyName = "synchronization")]
    public SynchronizationConfigDto? Synchronization { get; set; }

    [JsonProperty(PropertyName = "extraction")]
    public ExtractionConfigDto? Extraction { get; set; }

    /// <summary>
    /// Uses a snake-case JSON name, unlike the camelCase keys around it, so input must spell it
    /// partition_by_date.
    /// </summary>
    [JsonProperty(PropertyName = "partition_by_date", NullValueHandling = NullValueHandling.Ignore)]
    public string? PartitionByDate { get; set; }
}

/// <summary>
/// Identifies a table by database, schema and table name. tableType and icebergConfig are dropped
/// from the JSON when null.
/// </summary>
public class TableIdentifierDto
{
    [JsonProperty(PropertyName = "tableName")]
    public string? TableName { get; set; }

    [JsonProperty(PropertyName = "schemaName")]
    public string? SchemaName { get; set; }

    [JsonProperty(PropertyName = "databaseName")]
    public string? DatabaseName { get; set; }

    [JsonProperty(PropertyName = "tableType", NullValueHandling = NullValueHandling.Ignore)]
    public string? TableType { get; set; }

    [JsonProperty(PropertyName = "icebergConfig", NullValueHandling = NullValueHandling.Ignore)]
    public IcebergConfigDto? IcebergConfig { get; set; }
}

/// <summary>
/// CamelCase counterpart of the snake-case SynchronizationConfigDto in the validation namespace.
/// The two share a class name, so a file's using directives decide which one it gets, and their
/// JSON is not interchangeable.
/// </summary>
public class SynchronizationConfigDto
{
    [JsonProperty(PropertyName = "strategy")]
    public string? Strategy { get; set; }

    [JsonProperty(PropertyName = "watermarkColumn")]
    public string? WatermarkColumn { get; set; }

    [JsonProperty(PropertyName = "trackModifications")]
    public bool? TrackModifications { get; set; }

    [JsonProperty(PropertyName = "trackDeletions")]
    public bool? TrackDeletions { get; set; }

    [JsonProperty(PropertyName = "checksumExpression")]
    public string? ChecksumExpression { get; set; }

    [JsonProperty(PropertyName = "adoption", NullValueHandling = NullValueHandling.Ignore)]
    public AdoptionConfigDto? Adoption { get; set; }
}

/// <summary>
/// CheckMetrics and CheckRow name the two check values defined here. Check itself is a free string,
/// and nothing in this class restricts it to those constants.
/// </summary>
public class AdoptionConfigDto
{
    public const string CheckMetrics = "metrics";

    public const string CheckRow = "row";

    [JsonProperty(PropertyName = "mode", NullValueHandling = NullValueHandling.Ignore)]
    public string? Mode { get; set; }

    [JsonProperty(PropertyName = "check", NullValueHandling = NullValueHandling.Ignore)]
    public string? Check { get; set; }

    [JsonProperty(PropertyName = "onMismatch", NullValueHandling = NullValueHandling.Ignore)]
    public string? OnMismatch { get; set; }
}

/// <summary>
/// Both tolerances are optional and omitted from JSON when null. No range or sign is checked here.
/// </summary>
public class MigrationComparisonConfigurationDto
{
    [JsonProperty(PropertyName = "tolerance", NullValueHandling = NullValueHandling.Ignore)]
    public double? Tolerance { get; set; }

    [JsonProperty(PropertyName = "relativeTolerance", NullValueHandling = NullValueHandling.Ignore)]
    public double? RelativeTolerance { get; set; }
}

public class ExtractionConfigDto
{
    [JsonProperty(PropertyName = "strategy")]
    public string? Strategy { get; set; }

    [JsonProperty(PropertyName = "externalStage")]
    public string? ExternalStage { get; set; }

    [JsonProperty(PropertyName = "path")]
    public string? Path { get; set; }
}

public class ColumnTypeMappingDto
{
    [JsonProperty(PropertyName = "sourceType")]
    public string? SourceType { get; set; }

    [JsonProperty(PropertyName = "sourceColumnName")]
    public string? SourceColumnName { get; set; }
}

public class CustomColumnTransformDto
{
    [JsonProperty(PropertyName = "dataType", NullValueHandling = NullValueHandling.Ignore)]
    public string? DataType { get; set; }

    [JsonProperty(PropertyName = "column", NullValueHandling = NullValueHandling.Ignore)]
    public string? Column { get; set; }
}

/// <summary>
/// Iceberg options, held as unchecked strings and nullable booleans. No allowed values are enforced
/// in this class.
/// </summary>
public class IcebergConfigDto
{
    [JsonProperty(PropertyName = "catalog")]
    public string? Catalog { get; set; }

    [JsonProperty(PropertyName = "externalVolume")]
    public string? ExternalVolume { get; set; }

    [JsonProperty(PropertyName = "baseLocationPrefix")]
    public string? BaseLocationPrefix { get; set; }

    [JsonProperty(PropertyName = "catalogTableName")]
    public string? CatalogTableName { get; set; }

    [JsonProperty(PropertyName = "catalogSync")]
    public string? CatalogSync { get; set; }

    [JsonProperty(PropertyName = "sourceDataStage")]
    public string? SourceDataStage { get; set; }

    [JsonProperty(PropertyName = "migrationStrategy")]
    public string? MigrationStrategy { get; set; }

    [JsonProperty(PropertyName = "icebergSpec")]
    public string? IcebergSpec { get; set; }

    [JsonProperty(PropertyName = "storageMode")]
    public string? StorageMode { get; set; }

    [JsonProperty(PropertyName = "loadMode")]
    public string? LoadMode { get; set; }

    [JsonProperty(PropertyName = "externalEngineAccess")]
    public bool? ExternalEngineAccess { get; set; }

    [JsonProperty(PropertyName = "postLoadOptimize")]
    public bool? PostLoadOptimize { get; set; }
}
