/*
 * Rewrites an HLL_COUNT.MERGE call into two nested calls, because the target needs separate
 * combine and estimate steps.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQHllCountMergeReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "HLL_COUNT.MERGE";

        protected override SqlExpr NewNode(
            SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The call's own argument list moves into the inner HLL_COMBINE call. For example,
            // HLL_COUNT.MERGE(sketch) becomes HLL_ESTIMATE(HLL_COMBINE(sketch)), so the outer call
            // has exactly one argument.
            var argument = Sql.Argument(
                Sql.FunctionExpr(Sql.SingleNameExpr("HLL_COMBINE"), node.ArgumentList));

            var argumentList = Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(argument));

            return node.Copy(
                Sql.SingleNameExpr("HLL_ESTIMATE"),
                argumentList,
                ctx);
        }
    }
}
