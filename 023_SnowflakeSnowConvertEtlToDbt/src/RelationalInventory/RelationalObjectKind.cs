/*
 * Says whether a relational object is a table or a query; Table is the default.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalObjectKind
{
    Table,
    Query
}
