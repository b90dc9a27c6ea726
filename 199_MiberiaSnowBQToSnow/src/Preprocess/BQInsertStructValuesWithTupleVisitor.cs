/*
 * Checks that every struct value in an INSERT ... VALUES list is accounted for. On entry it counts
 * the struct literals and parenthesized tuples in each parenthesized row and stores the total as
 * the expected count. On exit, after the child visits have had the chance to raise the actual
 * count on the same current struct record, any mismatch decorates the constructor as an
 * unsupported struct tuple.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQInsertStructValuesWithTupleVisitor : BaseSearchAstDelegate<SqlInsertValuesConstructor, BQToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlInsertValuesConstructor node, BQToSnowPreProcessContext ctx)
        {
            int expectedCount = 0;

            // Rows that are not parenthesized add nothing; a row holding one struct literal and
            // one parenthesized tuple adds 2.
            foreach (var tableExpr in node.TableValueConstructor)
            {
                if (tableExpr is SqlParenthesizedExpr parenthesized)
                {
                    expectedCount += parenthesized.Expr.Count(expr =>
                        expr is SqlStructLiteralExpr || expr is SqlParenthesizedExpr);
                }
            }

            ctx.StructPreprocessManager.Current.ExpectedInsertValuesStructCount = expectedCount;
        }

        protected override void ExitNode(SqlInsertValuesConstructor node, BQToSnowPreProcessContext ctx)
        {
            if (ctx.StructPreprocessManager.Current.ActualInsertValuesStructCount != ctx.StructPreprocessManager.Current.ExpectedInsertValuesStructCount)
            {
                node.SetDecorationUnsupportedStructTuple(ctx.ItemInstance);
            }
        }
    }
}
