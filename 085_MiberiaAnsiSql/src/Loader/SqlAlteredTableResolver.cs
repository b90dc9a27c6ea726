/*
 * Finds the table symbol that an ALTER statement targets. It first tries the canonical key built
 * from the current top-level database and schema, then the name as written. It returns null when
 * neither key maps to a SqlTableSymbol.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.AnsiSql.Loader;

public static class SqlAlteredTableResolver
{
    public static SqlTableSymbol? Resolve(ISqlName alteredName, SqlSymbolLoaderContext ctx, IObjectNameConfiguration configuration)
    {
        var nameParts = configuration.GetObjectNames(alteredName, ctx.CurrentTopLevelDatabase, ctx.CurrentTopLevelSchema, includeFullObjectName: true);
        // The last entry of the name parts is used as the symbol key.
        var tableKey = nameParts[^1];

        if (!string.IsNullOrEmpty(tableKey)
            && ctx.SymbolTableLoader.GetSymbol(tableKey, true) is SqlTableSymbol resolvedBySymbolKey)
        {
            return resolvedBySymbolKey;
        }

        // Defensive fallback for target tables not yet loaded under the canonical symbol key.
        var alteredFullName = alteredName.GetName(NameFormat.SimpleQualified);
        return ctx.SymbolTableLoader.GetSymbol(alteredFullName, true) as SqlTableSymbol;
    }
}
