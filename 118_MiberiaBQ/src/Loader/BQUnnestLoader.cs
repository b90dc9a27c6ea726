/*
 * Creates the table scope for an UNNEST table factor during full semantic analysis. The result is
 * one table symbol holding one column, and both share the alias as their name. The column's type
 * comes from the first UNNEST argument, and an array type is replaced by its element type. If no
 * type can be resolved, the column is a lazy expression symbol bound to the loader's current
 * scope.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable;
using Miberia.BQ.SymbolTable.Interfaces;
using System.Linq;

namespace Miberia.BQ.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class BQUnnestLoader : BaseScopeLoader<SqlCollectionDerivedTableFactor, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlCollectionDerivedTableFactor node, SqlSymbolLoaderContext ctx)
    {
        // With no alias the name falls back to "f0_", so a bare UNNEST(arr) produces table and
        // column both named f0_.
        return [new(node.GetTableAlias()?.GetName() ?? "f0_", false)];
    }

    protected override IScopeSymbol CreateScope(SqlCollectionDerivedTableFactor node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        SqlTableSymbol tableSymbol = new SqlTableSymbol(data.Key, data.Name, false);

        // Uses the BigQuery solver singleton directly rather than anything taken from ctx.
        var resolver = BQTypeSolver.Instance;
        var arrayType = resolver.GetType(node.UnnestFunction.ArgList.Arguments.First, null, null, false);
        // Unwraps one array level: an argument typed ARRAY<INT64> gives the column the type INT64.
        if (arrayType is SqlArraySymbolType arraySymbolType)
        {
            arrayType = arraySymbolType.ContentType;
        }

        // A resolved type makes a plain column with no constraints and an empty new name. A null
        // type keeps the argument expression and the current scope so the type can be worked out
        // later.
        ColumnSymbol columnSymbol = arrayType is not null
            ? new ColumnSymbol(
               data.Key, data.Name, arrayType, [], string.Empty, null, null)
            : new LazyColumnExpressionSymbol(
                data.Key,
                data.Name,
                node.UnnestFunction.ArgList.Arguments.First,
                ctx.SymbolTableLoader.CurrentScope.ToScope());

        tableSymbol
            .ToBuilder(false)
            .AddSymbol(columnSymbol);

        return tableSymbol;
    }
}
