/*
 * Adds a "COLUMN" item as a column of the scope loader's current scope, typed by the loader from
 * the item's "TYPE" value; when that gives null, as for an empty or unrecognised type, the column
 * is still added with a null type.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class ColumnSymbolProvider : ISymbolProvider
{
    private const string ColumnType = "TYPE";

    public string Type => "COLUMN";

    public void CreateSymbol(IData data, SymbolLoader factory)
    {
        var symbolType = factory.CreateSqlSymbolType(ColumnType, data);
        factory.ScopeLoader.AddColumn(
            data.GetSymbolName(),
            symbolType,
            null,
            null,
            factory.ScopeLoader.CurrentScope.ToScope()
        );
    }
}
