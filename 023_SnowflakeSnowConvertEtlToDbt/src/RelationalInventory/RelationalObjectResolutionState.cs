/*
 * Says whether an object resolved or still requires mapping; Resolved is the default.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalObjectResolutionState
{
    Resolved,
    RequiresMapping
}
