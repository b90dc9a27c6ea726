/*
 * Rewrites ERROR_STATE() as TRY_TO_NUMBER over the error handler's SQLSTATE binding and adds a
 * partially-unsupported warning. The general error-function replacer leaves this name out of its
 * selection keys, so this class is what handles it.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replace ERROR_STATE Function
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlErrorStateFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => TSqlFunctionNames.ErrorState;

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var errorHandlerBindingName = TSqlErrorHandlerBinding.Name("SQLSTATE", ctx);
            // TRY_TO_NUMBER yields NULL instead of failing when the SQLSTATE text is not numeric.
            // This keeps the result numeric, like the integer ERROR_STATE returns.
            List<SqlArgumentBase> arguments = [Sql.Argument(errorHandlerBindingName)];

            var result = Sql.FunctionExpr(Sql.SingleNameExpr("TRY_TO_NUMBER"), Sql.ArgumentList(arguments));

            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PartiallyUnsupportedFunction, default, TSqlErrorFunctionNorvevexText.ErrorState);
            return result;
        }
    }
}
