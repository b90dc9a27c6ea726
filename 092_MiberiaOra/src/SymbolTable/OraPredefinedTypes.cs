/*
 * Shared type symbols for Oracle BINARY_DOUBLE and BINARY_FLOAT; each casts the OraType value to
 * SqlType and uses the enum member's name as the type name.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.SymbolTable
{
    public static class OraPredefinedTypes
    {
        public static readonly SqlSymbolType BinaryDouble = new SqlSymbolType(
            (SqlType)OraType.BinaryDouble,
            (OraType.BinaryDouble).ToString(),
            null);

        public static readonly SqlSymbolType BinaryFloat = new SqlSymbolType(
            (SqlType)OraType.BinaryFloat,
            (OraType.BinaryFloat).ToString(),
            null);
    }
}
