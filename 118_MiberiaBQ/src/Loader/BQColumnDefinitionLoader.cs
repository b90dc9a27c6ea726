/*
 * Builds a scoped column symbol for a column definition whose declared type is a struct, during
 * both partial and full semantic analysis. CreateScopeData gives each column one scope entry named
 * after the column. IsApplicable turns away null nodes, nodes that failed to parse and any column
 * whose type is not a struct. CreateScope marks the node with the context's item, collects its
 * constraints and default value, and builds the column type through the context's type analyzer.
 * It also derives a replacement name from the context's reserved-word check.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.BQ.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class BQColumnDefinitionLoader : BaseScopeLoader<SqlColumnDefinition, BQSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ScopeData> CreateScopeData(
        SqlColumnDefinition node,
        BQSymbolLoaderContext ctx)
    {
        // Exactly one scope entry, keyed by the column's own name as returned by GetName.
        return [new ScopeData(node.ColumnName.GetName(), false)];
    }

    protected override IScopeSymbol CreateScope(
        SqlColumnDefinition node,
        BQSymbolLoaderContext ctx,
        ref ScopeData data)
    {
        node.MarkAsSymbol(ctx.ItemInstance);
        // The constraint set and the default value both come from this one call; the default
        // arrives through the out parameter.
        var hashTable = ColumnSymbolLoaderLogic.GetColumnConstraintHashSet(node, out var defaultValue);
        var columnType = ctx.TypeAnalyzer.CreateType(node.ColumnType.Value);
        // The context's reserved-word predicate is passed in, so the replacement name depends on
        // the target source's reserved words.
        var columnNewName = ColumnSymbolLoaderLogic.GetColumnNewName(node.ColumnName, ctx.IsColumnNameAReservedWordInTargetSource);
        return new ScopedColumnSymbol(data.Key, data.Name, columnType, hashTable.ToImmutableHashSet(), columnNewName, defaultValue);

    }

    protected override bool IsApplicable(SqlColumnDefinition node, BQSymbolLoaderContext ctx, ScopeData data)
    {
        if (node == null || node.IsError) return false;
        // Only struct-typed columns qualify, so a plain INT64 column yields no scoped symbol here.
        return node.ColumnType.Value is SqlStructType;
    }
}
