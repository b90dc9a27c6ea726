namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Configuration for dbt-snowflake incremental models
/// </summary>
public record DbtIncrementalConfig(
    string IncrementalStrategy = null,
    object UniqueKey = null,
    string[] MergeUpdateColumns = null,
    string TargetSchema = null,
    string[] MergeExcludeColumns = null,
    string MergeUpdatePredicate = null,
    string[] IncrementalPredicates = null,
    string TargetSchemaVar = null,
    string TargetDatabase = null,
    bool SchemaIsAbsolute = false,
    string AliasVar = null,
    string SchemaVarDefault = null,
    string TargetDatabaseVar = null,
    string DatabaseVarDefault = null,
    string[][] MergeUpdateLegs = null,
    bool MergeUpdateLegInsertsUnmatched = true);
