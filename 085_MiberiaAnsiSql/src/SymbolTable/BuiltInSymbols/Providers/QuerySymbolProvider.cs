/*
 * Supplies "QUERY" symbols within the ScopeSymbolProvider flow, building a QuerySymbol from the
 * item's name, its "SELECTALL" flag and the set of table names held as a JSON array in
 * "TABLESALLSELECTED".
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Text.Json;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class QuerySymbolProvider : ScopeSymbolProvider
{
    public override string Type => "QUERY";

    protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
    {
        var tablesAllSelected = data.GetValue("TABLESALLSELECTED");
        // bool.Parse accepts only "true" or "false", in any case; any other SELECTALL text throws
        // to the caller.
        return new QuerySymbol(key, data.GetSymbolName(), bool.Parse(data.GetValue("SELECTALL")), TryGetTablesWithAllColumns(tablesAllSelected));
    }

    /// <summary>
    /// Empty or missing text gives null, and so does a JSON null. Otherwise the text must be a JSON
    /// string array; for example ["T1","t1"] becomes one entry, because the set ignores case.
    /// </summary>
    ImmutableHashSet<string> TryGetTablesWithAllColumns(string propertyValue)
    {
        if (string.IsNullOrEmpty(propertyValue))
        {
            return null;
        }

        var tables = JsonSerializer.Deserialize<string[]>(propertyValue);

        return tables?.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
    }
}
