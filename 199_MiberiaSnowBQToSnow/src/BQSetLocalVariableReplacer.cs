/*
 * Splits a BigQuery SET that assigns one expression to one or more variables into one statement
 * per variable, in name order. The loop counter is used as an index into the names and also to
 * pick the matching value out of a parenthesized list. A variable whose session-variable
 * decoration is set becomes a SET-style local variable assignment; any other variable becomes a
 * plain assignment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Common.Collections;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQSetLocalVariableReplacer : MultiReplaceAstDelegate<BQStat, SqlStat, BQToSnowContext>
    {
        protected static BQEmit BQ { get; } = BQEmit.Instance;

        protected override bool IsApplicable(BQStat node, BQToSnowContext context)
        {
            if (node.Stat is BQSetLocalVariable bqSetLocalVariable &&
                bqSetLocalVariable.AssignExpression is { HasValue: true } assignExpression)
            {
                // The node is only handled when the assignment is present and its value is an
                // expression, which NewNodes casts without further checks.
                return assignExpression.Value.Value is SqlExpr;
            }

            return false;
        }

        protected override SqlStat[] NewNodes(BQStat node, BQToSnowContext ctx)
        {
            var statements = new ArrayList<SqlStat>();
            var bqSetLocalVar = (BQSetLocalVariable)node.Stat;
            var position = 0;
            foreach (SqlName variableName in bqSetLocalVar.VariableName)
            {
                // This is the same name as variableName, fetched again by index; position keeps
                // each name aligned with its value.
                var splitName = bqSetLocalVar.VariableName.ToList()[position];
                var assignExpression = GetAssignExpression(bqSetLocalVar.AssignExpression.Value.Value as SqlExpr,
                    position);
                // The decoration is looked up on the current item instance, so the choice is made
                // separately for each variable.
                if (BQDecorations.GetDecorationUsesSessionVariable(variableName, ctx.ItemInstance))
                {
                    GetTranslateWithSessionVariable(splitName, assignExpression, ref statements);
                }
                else
                {
                    GetSingleAssignDefinition(splitName, assignExpression, ref statements);
                }

                position += 1;
            }

            return statements.ToArray();
        }

        private void GetTranslateWithSessionVariable(SqlName name, SqlExpr expr,
            ref ArrayList<SqlStat> assignStats)
        {
            // The '=' assignment operator is wrapped into the value expression of the emitted SET
            // statement.
            var assign = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)
            );
            assignStats.Add(Sf.Stat(BQ.SetLocalVariable(null,
                        Sequence.Create<SqlName, SqlComma>(name), null, Sql.LocalVariableAssignExpression(assign, expr),
                        default
                    ),
                    true)
            );
        }

        private void GetSingleAssignDefinition(SqlName name, SqlExpr expr, ref ArrayList<SqlStat> assignStats)
        {
            // Variables without the session decoration get a plain name = expr assignment.
            assignStats.Add(Sf.Stat(Sf.AssignStat(name, expr), true));
        }

        private SqlExpr GetAssignExpression(SqlExpr expr, int position)
        {
            // For SET (a, b) = (1, 2), position 1 picks 2; a single name is resolved through
            // GetExpr, and any other expression is reused unchanged for every variable.
            return expr switch
            {
                SqlSingleNameExpr sqlSingleNameExpr => sqlSingleNameExpr.GetExpr(),
                SqlParenthesizedExpr sqlParenthesizedExpr => sqlParenthesizedExpr.Expr.ToList()[position],
                _ => expr
            };
        }
    }
}
