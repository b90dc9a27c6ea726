/*
 * Byte-sized kinds that tell unresolved types from unresolved symbols.
 */
namespace Snowflake.SnowConvert.Python.SymbolTable;

public enum PySpecialErrorKind : byte
{
    UnresolvedType,
    UnresolvedSymbol
}
