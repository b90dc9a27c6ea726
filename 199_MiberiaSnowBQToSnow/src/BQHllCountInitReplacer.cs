/*
 * Rewrites an HLL_COUNT.INIT call into an HLL_ACCUMULATE call in the BQ->Snow rule set. The rule
 * is exported through MEF and matched by the function name in its selection key.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQHllCountInitReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "HLL_COUNT.INIT";

        protected override SqlExpr NewNode(
            SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The matched call is copied with a new name rather than built anew.
            return node.Copy(
                Sql.SingleNameExpr("HLL_ACCUMULATE"),
                null,
                ctx);
        }
    }
}
