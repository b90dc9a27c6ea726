namespace Snowflake.SnowConvert.EtlToDbt.Models.Order;

/// <summary>
/// Represents the sort direction of a column in a SQL source ORDER BY clause.
/// </summary>
public enum OrderDirection
{
    /// <summary>
    /// Only the direction is recorded. Null ordering is not part of this enum.
    /// </summary>
    Ascending,
    Descending
}
