/*
 * Rewrites REPEAT loops when the context is migrating to Snow Script. The UNTIL condition is
 * always emitted in parentheses: a condition already wrapped is reused, and any other condition is
 * wrapped in a new parenthesized expression. In both cases the body statements are copied with
 * terminators dropped from each TdStat, and other statement kinds are kept as they are. The
 * rebuilt body is marked with end_: true.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSRepeatStatementReplacer : TdSingleReplaceAstDelegate<SqlRepeat, SqlRepeat, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.U;

        protected override bool IsApplicable(SqlRepeat node, T12ToSnowReplacerContext context)
        {
            return context.ShouldMigrateToSnowScript;
        }

        protected override SqlRepeat NewNode(SqlRepeat node, T12ToSnowReplacerContext ctx)
        {
            // For semantic operations PDW don't allow parenthesis to conditional expression and for that reason is necessary to add parenthesis again.
            // Example: until @Condition is true;
            var conditionExpression = node.Body.Condition;
            // Both parenthesized forms count as already wrapped, so a condition is never doubly
            // parenthesized.
            var preserveParentheses = conditionExpression is SqlParenthesizedExpr 
                || conditionExpression is SqlParenthesizedBooleanValueExpression;

                if (preserveParentheses)
                {
                    // Copying the original node keeps its other parts and swaps only the body.
                    return node.Copy(
                        Sql.RepeatBody(
                            conditionExpression,
                            node.Body.Statements.Select(s => s is Miberia.T12Data.Sql.Ast.TdStat stat ? TdCommentedStatementUtils.DropTerminator(stat, ctx) : s).ToSeq(), end_: true));
                }

                // If the expression is not parenthesis already.
                // Example: until @Condition is true;
                var parenExpr = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(conditionExpression));
                // For example, until x > 5 becomes until (x > 5), with the same body statements.
                return node.Copy(
                    Sql.RepeatBody(
                           parenExpr,
                           node.Body.Statements.Select(s => s is Miberia.T12Data.Sql.Ast.TdStat stat ? TdCommentedStatementUtils.DropTerminator(stat, ctx) : s).ToSeq(), end_: true));
        }
    }
}
