/*
 * Says whether an object is read from or written to; Read is the default.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalObjectUsageDirection
{
    Read,
    Write
}
