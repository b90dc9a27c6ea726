namespace Miberia.Snow.Constants;

/// <summary>
/// Target table kinds.
/// </summary>
public enum SfTableType
{
    Regular,
    SnowflakeIceberg,
    // Snowflake hybrid tables: 008 MigrationDataService's default target of the "TablesTransformationTarget" import.
    HybridTable
}
