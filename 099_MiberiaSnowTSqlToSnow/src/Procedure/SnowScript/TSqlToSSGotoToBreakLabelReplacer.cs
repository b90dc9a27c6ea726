/*
 * Turns a T-SQL GOTO whose label the context registers as an exit label into a BREAK out of the
 * loop label the context maps it to. It applies only while migrating to SnowScript inside a script
 * node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[
    Export("Sy->Snow", typeof(IExtensibleAstDelegate)),
    Export("TSql->Snow", typeof(IExtensibleAstDelegate))
]
public class TSqlToSSGotoToBreakLabelReplacer : TSqlSingleReplaceAstDelegate<SqlGoto, SqlStat, TSqlToSnowContext>
{

    public override PriorityLevel SCPriority => PriorityLevel.Medium;
    protected override bool IsApplicable(SqlGoto node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript &&
            context.IsInsideScriptNode() &&
            context.IsExitLabel(node.Label?.GetName());
    }

    protected override SqlStat NewNode(SqlGoto node, TSqlToSnowContext ctx)
    {
        var loopLabel = ctx.GetExitLoopLabel(node.Label?.GetName());
        // With no loop label mapped for the exit label, the goto is returned unchanged rather than
        // emitting a BREAK with no target.
        if (loopLabel == null)
        {
            return node;
        }

        return Sql.FlowInterruptionStatement(FlowInterruptionAction.Break, Sql.SimpleName(loopLabel));
    }
}
