/*
 * Replaces RETURN and EXIT flow interruption statements inside a script node, during Snow Script
 * migration, with an equivalent generic flow interruption statement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSFlowInterruptionStatementReplacer : TSqlSingleReplaceAstDelegate<SqlFlowInterruptionStatement, SqlStat, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;
        protected override bool IsApplicable(SqlFlowInterruptionStatement node, TSqlToSnowContext context)
        {
            if (context is { ShouldMigrateToSnowScript: true } && context.IsInsideScriptNode())
            {
                // Any other action keyword is not handled by this delegate.
                return node.Action.Kind is Keyword.Return or Keyword.Exit;
            }

            return false;
        }

        protected override SqlStat NewNode(SqlFlowInterruptionStatement node, TSqlToSnowContext ctx)
        {
            // The keyword is cast directly to FlowInterruptionAction, which relies on both enums
            // sharing numeric values for Return and Exit.
            return Sql.FlowInterruptionStatement((FlowInterruptionAction)node.Action.Kind);
        }
    }
}
