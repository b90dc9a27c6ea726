/*
 * Exported under the Dr->Snow contract, this rewrites calls named ARRAY_AGG or ARRAY_CONCAT_AGG.
 * Both become ARRAY_AGG over only their first argument. ARRAY_CONCAT_AGG is then also wrapped in
 * ARRAY_FLATTEN.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrArrayAggReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return ["ARRAY_AGG", "ARRAY_CONCAT_AGG"];
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            var number_of_arguments = node.ArgumentList.Arguments.Count;
            // With no arguments there is no first argument to carry over, so the call is returned
            // unchanged.
            if (number_of_arguments == 0) {
                return node;
            }

            // Arguments after the first are dropped, so ARRAY_CONCAT_AGG(a, b) becomes
            // ARRAY_FLATTEN(ARRAY_AGG(a)).
            var f = Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_AGG"), Sql.ArgumentList(node.ArgumentList.Arguments[0]));
            if (FunctionArgumentUtils.GetFunctionName(node).Equals("ARRAY_CONCAT_AGG", StringComparison.OrdinalIgnoreCase))
            {
                return Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_FLATTEN"), Sql.ArgumentList(Sql.Argument(f)));
            }
            return f;
        }
    }
}
