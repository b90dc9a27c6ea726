/*
 * Rebuilds each non-error IF as a Snow Script IF statement, guarding the statements of its main
 * branch. When the original IF only guarded index DDL that was removed, the new statement is
 * flagged through the item's decorations.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSIfStatementReplacer : TopLevelUnitReplaceAstDelegate<SqlBaseIf, SqlStat, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SqlBaseIf node, TSqlToSnowContext context) =>
            !node.IsError && context.ShouldMigrateToSnowScript;

        protected override bool ReplaceTopLevel(SqlBaseIf node, TSqlToSnowContext ctx, out SqlStat result)
        {
            // Only the main branch statements pass through the guard; ELSE IF and ELSE are carried
            // over as they are, and a non-null Else of another type makes the cast throw.
            var ifStatement = Sf.IfStatement(node.ConditionalExpression,
                TSqlSnowScriptBranchGuard.GuardStatements(node.Statements, ctx), node.ElseIf, (SqlElse)node.Else);

            // The check reads the original node, because the node handed in has already been
            // rebuilt from replaced children.
            if (ctx.OriginalNode is SqlBaseIf originalIf
                && TSqlRemovedIndexDdlGuard.GuardsOnlyIndexDdl(originalIf))
            {
                TSqlDecorations.SetGuardsOnlyRemovedIndexDdl(ifStatement, ctx.ItemInstance);
            }

            result = ifStatement;
            return true;
        }
    }
}
