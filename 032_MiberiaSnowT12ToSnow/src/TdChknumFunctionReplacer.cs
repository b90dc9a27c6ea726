/*
 * Renames single-argument CHKNUM calls to the PUBLIC-qualified CHKNUM UDF, and registers that UDF
 * with the context's UdfManager when one exists.
 */
namespace Miberia.Snow.T12ToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Class that replaces CHKNUM function by the equivalent UDF.
    /// Raw conversion: CHKNUM(value) as PUBLIC.CHKNUM_UDF(value).
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdChknumFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string ChknumUdf = "CHKNUM_UDF";
        private const string PublicChknumUfd = "PUBLIC.CHKNUM_UDF";

        protected override object SelectionKey => "CHKNUM";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Calls with any other argument count are not matched and stay as written.
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Copy keeps the original argument and swaps only the function name; the registration
            // that follows does not change the returned node.
            var newNode = node.Copy(name: Sql.SingleNameExpr(PublicChknumUfd));

            ctx.UdfManager?.AddUDF(ChknumUdf, ctx);
            return newNode;
        }
    }
}
