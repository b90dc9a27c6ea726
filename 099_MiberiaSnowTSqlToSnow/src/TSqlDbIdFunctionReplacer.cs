/*
 * Replaces each DB_ID call with an invocation of DB_ID_UDF built by the context's UDF manager,
 * passing the original argument list through. It also attaches a DbFunctionCall EWI to the result.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDbIdFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => "DB_ID";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var udxName = "DB_ID_UDF";
            // The UDF manager builds the invocation from the original argument list, which is
            // passed in unchanged.
            var newNode = ctx.UdfManager?.GetUdfInvocation(udxName, node.ArgumentList, ctx);
            EwiProcessor.AddEwiDecoration(newNode, ctx, Issues.IssueName.DbFunctionCall);
            return newNode;
        }
    }
}
