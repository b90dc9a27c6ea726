/*
 * Says whether a server is known by a resolved host or by a connection name.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalServerKind
{
    ResolvedHost,
    ConnectionName
}
