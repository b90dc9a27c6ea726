/*
 * Rebuilds a loop statement from its body when the context requests migration to script form, and
 * keeps the shared context's loop nesting depth current. The counter rises before children are
 * visited and falls after, so replacers running on nested nodes see the depth.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSLoopReplacer : TdSingleReplaceAstDelegate<SqlLoop, SqlLoop, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void AfterChildren(SqlLoop node, T12ToSnowReplacerContext ctx)
    {
        ctx.LoopCounter--;
        base.AfterChildren(node, ctx);
    }

    protected override void BeforeChildren(SqlLoop node, T12ToSnowReplacerContext ctx)
    {
        ctx.LoopCounter++;
        base.BeforeChildren(node, ctx);
    }

    protected override bool IsApplicable(SqlLoop node, T12ToSnowReplacerContext context)
    {
        return context.ShouldMigrateToSnowScript;
    }

    protected override SqlLoop NewNode(SqlLoop node, T12ToSnowReplacerContext ctx)
    {
        // The statements pass through EmptyBranchGuard before the loop is rebuilt, rather than
        // reusing the raw body list.
        var safeBody = EmptyBranchGuard.EnsureNonEmpty(node.Body.Statements, ctx.ItemInstance);
        return SqlEmit.Instance.Loop(Sql.LoopBody(safeBody, true));
    }
}
