/*
 * Rewrites a BigQuery routine body made of parenthesized expressions or subqueries into a
 * Snowflake dollar-quoted body whose statements are built from those expressions.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.CreateFunction
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQRoutineBodyExprReplacer : BaseReplaceAstDelegate<BQRoutineBodyExpr, SqlRoutineBodyDollarQuote, BQToSnowContext>
    {
        protected override bool IsApplicable(BQRoutineBodyExpr node, BQToSnowContext ctx)
        {
            return node.Expr.Any(expr => expr is SqlParenthesizedExpr || expr is SqlSubQuery);
        }

        protected override bool Replace(BQRoutineBodyExpr node, BQToSnowContext ctx, out SqlRoutineBodyDollarQuote result)
        {
            List<ISqlStatement> GetRoutineStats()
            {
                var bodyStatements = new List<ISqlStatement>();
                // Read once before the loop; with the cast-to-variant decoration, every expression
                // of any kind is wrapped in a cast to VARIANT and the kind checks below are
                // skipped.
                var castAsVariant = Decorations.GetDecorationCastVariant(node, ctx.ItemInstance);
                foreach (var expr in node.Expr)
                {
                    if (castAsVariant)
                    {
                        var castExpr = Sql.ExplicitCast(expr, Sql.VariantType());
                        bodyStatements.Add(castExpr);
                        continue;
                    }

                    if (expr is SqlParenthesizedExpr parenthesizedExpr)
                    {
                        // The parentheses are dropped and each inner expression becomes its own
                        // statement, so (x) yields the single statement x.
                        parenthesizedExpr.Expr.ForEach((speExpr, _) =>
                        {
                            bodyStatements.Add(speExpr);
                        });
                        continue;
                    }

                    if (expr is SqlSubQuery subQuery)
                    {
                        bodyStatements.Add(subQuery);
                        continue;
                    }
                }
                // Without the cast decoration, expressions that are neither parenthesized nor
                // subqueries are not added.
                return bodyStatements;
            }

            result = Sql.RoutineBodyDollarQuote(new Sequence<ISqlStatement>(GetRoutineStats()));
            return true;
        }
    }
}
