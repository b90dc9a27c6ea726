using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces the OPEN, CLOSE, DEALLOCATE and guard IF statements made unneeded by a cursor FOR loop
/// with an empty query.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSCursorForLoopStatementRemover : TSqlStatHandler
{
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript)
        {
            return false;
        }
        ISqlStatement statement = node.Stat;
        if (statement is TSqlOpen openNode)
        {
            return TSqlDecorations.IsCursorForLoopRemove(openNode, context.ItemInstance)
                // OPEN GLOBAL, OPEN of a dynamically declared cursor and OPEN of a captured cursor
                // are handled by their replacers, not removed here.
                && !openNode.Global.HasValue && TSqlDecorations.GetDynamicCursorDeclaration(openNode, context.ItemInstance) == null
                && !TSqlCursorRowsCapture.IsCaptured(openNode, context)
                // OPEN with bind arguments is kept for TSqlToSSCursorOpenReplacer.
                && !TSqlToSSCursorBindingUtils.HasBindArguments(context, openNode, TSqlToSSCursorBindingUtils.GetCursorKey(openNode.CursorName));
        }
        if (statement is TSqlClose closeNode)
        {
            return TSqlDecorations.IsCursorForLoopRemove(closeNode, context.ItemInstance);
        }
        if (statement is TSqlDeallocate deallocateNode)
        {
            return TSqlDecorations.IsCursorForLoopRemove(deallocateNode, context.ItemInstance);
        }
        // A guard IF of the loop is removed whole, since the FOR statement replaces it.
        if (statement is SqlBaseIf ifNode)
        {
            return TSqlDecorations.IsCursorForLoopRemove(ifNode, context.ItemInstance);
        }
        return false;
    }

    /// <summary>
    /// Skips the branches of an IF that is removed whole, so they are not replaced on their own.
    /// </summary>
    public override void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
    {
        if (node.Stat is SqlBaseIf)
        {
            // Without this the branches would still be visited and replaced even though the IF
            // itself is dropped.
            context.Visitor.SkipChildren(false);
        }
    }

    public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        // An empty query stands in for the statement; the FOR loop body builder leaves such
        // statements out.
        result = [Sf.EmptyQuery()];
        return true;
    }
}
