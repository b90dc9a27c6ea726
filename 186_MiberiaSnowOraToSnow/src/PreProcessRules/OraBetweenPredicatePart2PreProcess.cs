/*
 * Copies a BETWEEN predicate's second-part decorations up to its parent. The node's table names
 * are merged into the parent's set. The outer-join and unknown-expression-column flags are set on
 * the parent when this node has them. Flags are only raised on the parent here, never cleared.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Handles moving the used table names up to one level higher.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraBetweenPredicatePart2PreProcess : Common.BaseSearchAstDelegate<SqlBetweenPredicatePart2, OraPreprocessContext>
{
    protected override void Visit(SqlBetweenPredicatePart2 node, OraPreprocessContext ctx)
    {
        var parentTableHashSet = OraDecorations.GetTableNamesUsed(ctx.Parent, ctx.ItemInstance);
        var currentTableHashSet = OraDecorations.GetTableNamesUsed(node, ctx.ItemInstance);

        // A missing set on either side counts as empty, and the merged set is always written back.
        // For example, parent {T1} and node {T2} give {T1, T2}.
        parentTableHashSet = parentTableHashSet ?? new HashSet<string>();
        currentTableHashSet = currentTableHashSet ?? new HashSet<string>();
        parentTableHashSet.UnionWith(currentTableHashSet);

        OraDecorations.SetTableNamesUsed(ctx.Parent, ctx.ItemInstance, parentTableHashSet);

        if (OraDecorations.GetIsOuterJoin(node, ctx.ItemInstance))
        {
            OraDecorations.SetIsOuterJoin(ctx.Parent, ctx.ItemInstance);
        }

        if (OraDecorations.GetHasColumnUnknownExpressionColumn(node, ctx.ItemInstance))
        {
            OraDecorations.SetHasColumnUnknownExpressionColumn(ctx.Parent, ctx.ItemInstance);
        }

        base.Visit(node, ctx);
    }
}
