/*
 * Provides one shared symbol type for T12 Byte, named by its enum value.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.SymbolTable;

public static class TdPredefinedTypes
{
    public static readonly SqlSymbolType Byte = new((SqlType)TdType.Byte, TdType.Byte.ToString(), null);
}
