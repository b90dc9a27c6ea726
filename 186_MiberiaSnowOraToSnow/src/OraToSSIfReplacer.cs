/*
 * Rebuilds each IF statement for the Oracle-to-Snowflake conversion, keeping its condition and
 * reworking its branches. Inside a pipelined table function, an IF with a parenthesized condition
 * is returned untouched. Outside one, the THEN statements get procedure-call captures added, and
 * the capture helper may renest the ELSE IF/ELSE chain. The THEN block is then guarded against
 * being empty before the node is rebuilt.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSIfReplacer : OraToSSSingleReplaceAstDelegate<SqlIfStatement, SqlIfStatement, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override SqlIfStatement NewNode(SqlIfStatement node, OraToSnowContext ctx)
        {
            var isParenCondition = node.ConditionalExpression is SqlParenthesizedExpr;

            // A skip needs both conditions. The original node comes back with no captures and no
            // empty-branch guard.
            if (ctx.IsInsidePipelinedTableFunction && isParenCondition)
            {
                return node;
            }

            var statements = node.Statements;
            var elseIf = node.ElseIf;
            var elseBranch = node.Else;
            // The original branches are kept by default. The ELSE chain is swapped only when
            // TryNestCapturingElseIfs returns true.
            if (!ctx.IsInsidePipelinedTableFunction)
            {
                statements = OraProcedureCallCaptureHelper.WithCaptures(node.Statements, ctx.ItemInstance);
                if (OraProcedureCallCaptureHelper.TryNestCapturingElseIfs(
                    node.ElseIf, node.Else, ctx.ItemInstance, out var nestedElseIfs, out var nestedElse))
                {
                    elseIf = nestedElseIfs;
                    elseBranch = Option.New(nestedElse);
                }
            }

            var guardedStatements = EmptyBranchGuard.EnsureNonEmpty(statements, ctx.ItemInstance);

            // The condition is kept as it stands: the common IF replacer (SqlIfStatementReplacer, exported
            // for Oracle too) wraps a bare one in parentheses, so wrapping it here as well doubled them.
            return Sf.IfStatement(node.ConditionalExpression, guardedStatements, elseIf, elseBranch.HasValue ? elseBranch.Value : null);
        }
    }
}
