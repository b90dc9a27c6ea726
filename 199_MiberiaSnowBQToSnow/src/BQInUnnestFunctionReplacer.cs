/*
 * Turns a "value IN UNNEST(array)" predicate into an ARRAY_CONTAINS call, and keeps any NOT by
 * wrapping the call in a negation. The rule picks predicates by the shape of their right side, not
 * by a function name.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQInUnnestFunctionReplacer : SingleReplaceAstDelegate<SqlInPredicate, SqlExpr, BQToSnowContext>
    {
        protected override bool IsApplicable(SqlInPredicate node, BQToSnowContext context)
        {
            // The name match is ordinal, so it is case-sensitive: only a function named exactly
            // UNNEST qualifies, and lowercase unnest is left alone.
            return node.InPredicateValue is SqlFunctionExpr functionExpr && functionExpr.GetNodeName().Equals("UNNEST", StringComparison.Ordinal);
        }

        protected override SqlExpr NewNode(SqlInPredicate node, BQToSnowContext ctx)
        {
            var unnestExpression = (SqlFunctionExpr)node.InPredicateValue;
            // The left operand is cast to VARIANT before it becomes the first argument of
            // ARRAY_CONTAINS.
            var explicitCast = Sql.ExplicitCast(node.RowValuePredicand, Sql.VariantType());
            var argumentList = Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(explicitCast), unnestExpression.ArgumentList.Arguments.First)
            );
            var newExpression = Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONTAINS"), argumentList);

            Option<SqlNotKeywordBase> notKeywordOption = node.Not;

            // Without NOT the bare call is returned. x NOT IN UNNEST(arr) comes out as the
            // negation of that same call.
            if (!notKeywordOption.HasValue)
            {
                return newExpression;
            }

            return Sql.Not(newExpression);
        }
    }
}
