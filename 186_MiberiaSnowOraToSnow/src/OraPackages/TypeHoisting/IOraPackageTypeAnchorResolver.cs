/*
 * Declares two lookups that each take an anchor name and return either a symbol type or a declared
 * data type.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    public interface IOraPackageTypeAnchorResolver
    {
        SqlSymbolType ResolveAnchoredType(SqlName anchorName);
        SqlDataType ResolveEstablishedDeclaredType(SqlName anchorName);
    }
}
