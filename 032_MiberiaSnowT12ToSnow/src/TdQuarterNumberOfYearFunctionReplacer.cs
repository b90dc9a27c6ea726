/*
 * Rewrites QUARTERNUMBER_OF_YEAR calls keeping only the first argument: a quoted ISO second
 * argument routes to a registered UDF, and anything else becomes Snowflake's QUARTER.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdQuarterNumberOfYearFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr,
    T12ToSnowReplacerContext>
{
    private const string QuarterOfYearIsoUdf = "QUARTERNUMBER_OF_YEAR_UDF";
    private const string PublicQuarterOfYearIsoUdf = "PUBLIC.QUARTERNUMBER_OF_YEAR_UDF";

    protected override object SelectionKey => "QUARTERNUMBER_OF_YEAR";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        SqlFunctionExpr node2;
        // At least one argument is assumed, and every argument after the first is dropped in both
        // branches.
        List<SqlArgumentBase> args = [node.ArgumentList.Arguments.First!];

        // Matching is on the uppercased text of the second argument including its quotes, so 'iso'
        // matches, while an unquoted ISO or any call with three arguments does not.
        if (node.ArgumentList.Arguments.Count == 2 &&
            FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 1)
                .GetNonTopLevelObjectName().ToUpperInvariant().Equals("'ISO'"))
        {
            ctx.UdfManager?.AddUDF(QuarterOfYearIsoUdf, ctx);

            // The call names the UDF under the PUBLIC schema, while registration above uses the
            // bare UDF name.
            node2 = node.Copy(
                Sql.SingleNameExpr(PublicQuarterOfYearIsoUdf),
                Sql.ArgumentList(args));
        }
        else
        {
            var funcName = Sql.SingleNameExpr("QUARTER");

            node2 = node.Copy(funcName, Sql.ArgumentList(args));
        }

        return node2;
    }
}
