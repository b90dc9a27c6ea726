/*
 * During preprocessing, opens a dynamic-SQL scope for each dynamic SQL block. On exit, it stores
 * the bind positions gathered in that scope as a decoration on the block for the current item
 * instance.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.Preprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class DynamicSqlBlockScopePreProcess : BaseSearchAstDelegate<SqlDynamicSqlBlockExpr, PreProcessContext>
{
    protected override void EnterNodeLogic(SqlDynamicSqlBlockExpr node, PreProcessContext ctx)
    {
        // The scope is entered before the base logic runs, so the block's own scope is open while
        // inside it.
        ctx.DynamicSqlBlock.Enter();
        base.EnterNodeLogic(node, ctx);
    }

    protected override void Visit(SqlDynamicSqlBlockExpr node, PreProcessContext ctx)
    {
        // No direct action needed.
    }

    protected override void ExitNode(SqlDynamicSqlBlockExpr node, PreProcessContext ctx)
    {
        // Positions are read before Exit and copied into a new list, so the decoration holds this
        // block's values even if the scope's collection changes later.
        Decorations.SetDynamicSqlBindPositions(
            node,
            ctx.ItemInstance,
            new List<int>(ctx.DynamicSqlBlock.CurrentBindPositions));

        ctx.DynamicSqlBlock.Exit();
        base.ExitNode(node, ctx);
    }
}
