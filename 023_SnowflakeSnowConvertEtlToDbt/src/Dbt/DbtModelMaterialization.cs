namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Represents the materialization strategy for a dbt model.
/// </summary>
public enum DbtModelMaterialization
{
    /// <summary>
    /// dbt materialization for a model; DynamicTable becomes a Snowflake dynamic table.
    /// </summary>
    View,
    Ephemeral,
    Incremental,
    Table,
    DynamicTable
}
