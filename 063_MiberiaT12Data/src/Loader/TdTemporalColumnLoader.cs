/*
 * Loads a temporal column as a column symbol during both partial and full semantic analysis.
 * EnterNode tells the visitor to skip the node when it has errors or there is no current top-level
 * object. CreateSymbolData names the symbol from the column identifier, and CreateSymbol builds
 * its type from the period type and adds a NOT NULL constraint when one is present.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TdTemporalColumnLoader : SymbolLoaderDelegate<TdTemporalColumn, TdSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void EnterNode(TdTemporalColumn node, TdSymbolLoaderContext ctx)
    {
        // An empty or null current top-level name means there is no owning table, so the column is
        // not loaded.
        if (node.IsError || string.IsNullOrEmpty(ctx.CurrentTopLevelName))
        {
            ctx.Visitor.SkipCurrent();
        }

        // The base EnterNode still runs after SkipCurrent is requested.
        base.EnterNode(node, ctx);
    }

    protected override IEnumerable<SymbolData> CreateSymbolData(TdTemporalColumn node, TdSymbolLoaderContext ctx)
    {
        yield return new SymbolData(node.ColumnIdent.GetName(NameFormat.Simple));
    }

    protected override ISymbol CreateSymbol(TdTemporalColumn node, TdSymbolLoaderContext ctx, ref SymbolData data)
    {
        // Present NOT NULL gives SqlConstraintType.NotNull; otherwise the constraint stays None.
        var constraint = SqlConstraintType.None;
        if (node.NotNull.HasValue)
        {
            constraint = SqlConstraintType.NotNull;
        }

        // The two nulls are positional arguments before the constraint; the column's own name is
        // passed twice, and its scope is the loader's current scope.
        return new ColumnSymbol(
            data.Key,
            data.Name,
            ctx.TypeAnalyzer.CreateType(node.PeriodType),
            ImmutableHashSet<string>.Empty,
            data.Name,
            ctx.SymbolTableLoader.CurrentScope.ToScope(),
            null,
            null,
            constraint);
    }
}
