/*
 * Holds per-table validation settings, read from JSON through Newtonsoft.Json and from YAML
 * through YamlDotNet, with separate key names for each format. The abstract base is shared by the
 * table entries, which add a name and an object type, and by the default entry, which adds
 * nothing. Some YAML keys are write-only aliases that fill a main property only while it is still
 * null. Two setters record whether column selection was given at all.
 */
using Newtonsoft.Json;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

public class TableValidationConfigDto : TableConfigurationBaseDto
{
    [JsonProperty(PropertyName = "fully_qualified_name")]
    public string? FullyQualifiedName { get; set; }

    [JsonProperty(PropertyName = "object_type")]
    public string? ObjectType { get; set; }
}

public class DefaultTableConfigurationDto : TableConfigurationBaseDto
{
}

public abstract class TableConfigurationBaseDto
{
    private bool? _useColumnSelectionAsExcludeList;
    private string[]? _columnSelectionList;

    [JsonProperty(PropertyName = "target_database")]
    public string? TargetDatabase { get; set; }

    [JsonProperty(PropertyName = "target_schema")]
    public string? TargetSchema { get; set; }

    [JsonProperty(PropertyName = "target_name")]
    public string? TargetName { get; set; }

    [JsonProperty(PropertyName = "index_column_list")]
    public string[]? IndexColumnList { get; set; }

    /// <summary>
    /// This is a write-only YAML alias: the getter always returns null and the setter uses ??=.
    /// When both keys are read, the main property wins in either order, because its own setter
    /// overwrites any value the alias set first.
    /// </summary>
    [JsonIgnore]
    [YamlMember(Alias = "index_column_list", ApplyNamingConventions = false)]
    public string[]? IndexColumnListSnakeCase
    {
        get => null;
        set => IndexColumnList ??= value;
    }

    [JsonProperty(PropertyName = "target_index_column_list")]
    public string[]? TargetIndexColumnList { get; set; }

    [JsonIgnore]
    [YamlMember(Alias = "target_index_column_list", ApplyNamingConventions = false)]
    public string[]? TargetIndexColumnListSnakeCase
    {
        get => null;
        set => TargetIndexColumnList ??= value;
    }

    [JsonProperty(PropertyName = "use_column_selection_as_exclude_list")]
    public bool? UseColumnSelectionAsExcludeList
    {
        get => _useColumnSelectionAsExcludeList;
        set
        {
            _useColumnSelectionAsExcludeList = value;
            // Set even when the value is null, so an explicit null in the input still counts as
            // given; nothing resets it to false.
            ColumnSelectionSpecified = true;
        }
    }

    [JsonProperty(PropertyName = "column_selection_list")]
    public string[]? ColumnSelectionList
    {
        get => _columnSelectionList;
        set
        {
            _columnSelectionList = value;
            ColumnSelectionSpecified = true;
        }
    }

    /// <summary>
    /// Excluded from both serializers and private to set, so only the two column-selection setters
    /// can turn it on.
    /// </summary>
    [JsonIgnore]
    [YamlIgnore]
    public bool ColumnSelectionSpecified { get; private set; }

    [JsonProperty(PropertyName = "where_clause")]
    [YamlMember(Alias = "sourceWhereClause")]
    public string? WhereClause { get; set; }

    /// <summary>
    /// The legacy whereClause key fills WhereClause only when no sourceWhereClause value has
    /// already been set.
    /// </summary>
    [JsonIgnore]
    [YamlMember(Alias = "whereClause")]
    public string? WhereClauseLegacy
    {
        get => null;
        set => WhereClause ??= value;
    }

    [JsonProperty(PropertyName = "target_where_clause")]
    public string? TargetWhereClause { get; set; }

    [JsonProperty(PropertyName = "max_failed_rows_number")]
    public int? MaxFailedRowsNumber { get; set; }

    [JsonProperty(PropertyName = "column_names_to_partition_by")]
    public string[]? ColumnNamesToPartitionBy { get; set; }

    /// <summary>
    /// NullValueHandling.Ignore leaves the key out of written JSON while the value is null.
    /// </summary>
    [JsonProperty(PropertyName = "partition_by_date", NullValueHandling = NullValueHandling.Ignore)]
    public string? PartitionByDate { get; set; }

    [JsonIgnore]
    [YamlMember(Alias = "chunkNumber")]
    public int? ChunkNumber { get; set; }

    [JsonProperty(PropertyName = "validation_configuration")]
    public ValidationConfigurationDto? ValidationConfiguration { get; set; }

    [JsonProperty(PropertyName = "table_type")]
    public string? TableType { get; set; }

    [JsonProperty(PropertyName = "iceberg_config")]
    public IcebergConfigDto? IcebergConfig { get; set; }

    [JsonProperty(PropertyName = "synchronization")]
    public SynchronizationConfigDto? Synchronization { get; set; }
}
