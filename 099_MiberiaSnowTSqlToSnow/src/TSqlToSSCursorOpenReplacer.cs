/*
 * Rewrites a T-SQL OPEN into a Snowflake Scripting OPEN when migrating to Snowflake Scripting; it
 * is registered for both the TSql and Sy pipelines. It adds a USING clause when the binding
 * utilities produce inputs, and it takes the cursor's lifetime name when one is recorded. It adds
 * issue decorations for OPEN GLOBAL and for nested cursors. It comments out the OPEN when the
 * cursor-for-loop removes it, unless bind inputs or row capture need it kept.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSCursorOpenReplacer : TSqlSingleReplaceAstDelegate<TSqlOpen, TSqlStat, TSqlToSnowContext>
{
    protected override bool IsApplicable(TSqlOpen node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript;
    }

    protected override TSqlStat NewNode(TSqlOpen node, TSqlToSnowContext ctx)
    {
        SqlUsing? inputs = TSqlToSSCursorBindingUtils.BuildUsing(ctx, node);
        SqlName cursorName = GetCursorName(node, ctx);
        // The overload with inputs is used only when BuildUsing returned a USING clause.
        var openStatement = inputs is null
            ? Sql.OpenStatement(cursorName)
            : Sql.OpenStatement(cursorName, inputs);
        bool isForLoopRemove = TSqlDecorations.IsCursorForLoopRemove(node, ctx.ItemInstance);

        if (node.Global.HasValue)
        {
            EwiProcessor.AddEwiDecoration(openStatement, ctx, IssueName.SSCGlobalCursorStatementRemoved, default(CommentPos), "OPEN GLOBAL CURSOR");
        }

        // The nested-cursor warning is not added to an OPEN that the for-loop conversion removes.
        if (!isForLoopRemove && Decorations.GetNestedCursor(node, ctx.ItemInstance))
        {
            EwiProcessor.AddEwiDecoration(openStatement, ctx, IssueName.SSCOpenNestedCursorAssumedLocal);
        }

        TSqlStat openTSqlStatement = TSql.Stat(openStatement, null);
        // Bind inputs or captured rows keep the OPEN active; only a plain loop-removable OPEN is
        // commented out.
        if (isForLoopRemove && inputs is null && !TSqlCursorRowsCapture.IsCaptured(node, ctx))
        {
            PrettyPrinter.CommentOut(ctx.ItemInstance, openTSqlStatement);
        }

        return openTSqlStatement;
    }

    /// <summary>
    /// Resolves the cursor identifier for an OPEN: the cursor's lifetime name when one is
    /// recorded, otherwise the declared cursor name.
    /// </summary>
    private static SqlName GetCursorName(TSqlOpen node, TSqlToSnowContext ctx)
    {
        string? lifetimeName = TSqlDecorations.GetCursorLifetimeName(node, ctx.ItemInstance);
        return lifetimeName is not null ? Sql.SimpleName(lifetimeName) : node.CursorName;
    }
}
