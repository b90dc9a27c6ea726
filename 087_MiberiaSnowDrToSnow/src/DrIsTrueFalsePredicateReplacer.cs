/*
 * Rewrites "x IS [NOT] TRUE/FALSE" predicates into a call to EQUAL_NULL(x, TRUE or FALSE), wrapped
 * in NOT when the predicate carries NOT.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrIsTrueFalsePredicateReplacer : SingleReplaceAstDelegate<SqlIsTrueFalsePredicate, SqlExpr, DrToSnowContext>
    {
        protected override SqlExpr NewNode(SqlIsTrueFalsePredicate node, DrToSnowContext ctx)
        {
            var predicand = node.Predicand;
            // The keyword text is upper-cased and emitted as a bare name. For example, "is true"
            // yields EQUAL_NULL(x, TRUE) and "IS NOT false" yields NOT EQUAL_NULL(x, FALSE).
            var value = Sql.SingleNameExpr(node.TrueFalse.Text.ToUpperInvariant());
            var result = Sql.FunctionExpr(Sql.SingleNameExpr("EQUAL_NULL"),
                Sql.ArgumentList(Sql.Argument(predicand), Sql.Argument(value)));
            if (node.Not.HasValue)
            {
                return Sql.Not(result);
            }
            return result;
        }
    }
}
