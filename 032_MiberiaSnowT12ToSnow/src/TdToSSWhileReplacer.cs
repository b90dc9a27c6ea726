/*
 * Rewrites WHILE loops for Snowflake Scripting, but only when the context migrates to Snow script.
 * It parenthesizes the condition and keeps the body from being empty. It also keeps
 * ctx.LoopCounter as the current loop nesting depth, raised before the children are visited and
 * lowered after.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSWhileReplacer : TdSingleReplaceAstDelegate<SqlWhile, SqlWhile, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override void AfterChildren(SqlWhile node, T12ToSnowReplacerContext ctx)
    {
        ctx.LoopCounter--;
        base.AfterChildren(node, ctx);
    }

    protected override void BeforeChildren(SqlWhile node, T12ToSnowReplacerContext ctx)
    {
        //Check if we are inside a while loop
        ctx.LoopCounter++;
        base.BeforeChildren(node, ctx);
    }
    protected override bool IsApplicable(SqlWhile node, T12ToSnowReplacerContext context)
    {
        return context.ShouldMigrateToSnowScript;
    }

    protected override SqlWhile NewNode(SqlWhile node, T12ToSnowReplacerContext ctx)
    {
        // A condition that is already parenthesized is kept. Otherwise, for example, x < 5 becomes
        // (x < 5), wrapped as a one-item sequence.
        SqlExpr condition = node.Condition is SqlParenthesizedExpr or SqlParenthesizedBooleanValueExpression
            ? node.Condition
            : Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(node.Condition));

        System.Collections.Generic.IEnumerable<ISqlStatement> body = node.Body.Statements;
        // The guard runs against the item instance, so an empty loop still gets a body to print.
        System.Collections.Generic.List<ISqlStatement> guardedBody =
            EmptyBranchGuard.EnsureNonEmpty(body, ctx.ItemInstance);

        // The copy keeps the original node's other parts and swaps in the new condition and
        // guarded body.
        return node.Copy(condition, Sql.LoopBody(guardedBody, end_: true), ctx);
    }
}
