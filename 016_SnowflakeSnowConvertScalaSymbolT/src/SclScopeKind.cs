/*
 * Lists the kinds of scope a symbol can have, stored as a single byte.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public enum SclScopeKind : byte
{
    Top,
    Instance,
    Nested,
    Static,
    Regular
}
