/*
 * Rewrites Oracle TO_NUMBER calls. It builds an argument list of the value, then an optional
 * DEFAULT ... ON CONVERSION ERROR return value, then an optional format. It emits a native
 * TO_NUMBER only when the value is a literal and no default clause is present. Otherwise it
 * requests a TO_NUMBER_UDF invocation from the context's UdfManager. SelectionKey and
 * UnsupportedFormats are values supplied to the base replacer.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Replaces the TO_NUMBER functions
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToNumberReplacer : OraCastingFunctionBaseReplacer
    {
        private const string ToNumber = "TO_NUMBER";
        private const string ToNumberUdf = "TO_NUMBER_UDF";

        protected override object SelectionKey => ToNumber;
        protected override string[] UnsupportedFormats { get; } = ["PR", "L", "U", "V"];

        protected override SqlFunctionExpr CreateResultFunction(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            SqlArgument valueArgument = FunctionArgumentUtils.ToRegularArgument(FunctionArgumentUtils.GetArgumentAt(node, 0))!;
            OraToFunctionDefault? defaultClause = GetDefaultOnConversionErrorClause(node);
            // Example: TO_NUMBER('12') stays native, while TO_NUMBER(col) or any call with a
            // default clause goes to the UDF.
            bool requiresUdf = valueArgument.Expr is not SqlLiteralExpr || defaultClause != null;

            string functionName = ToNumber;
            List<SqlArgumentBase> argumentList = [valueArgument];

            if (defaultClause != null)
            {
                // The DEFAULT ... ON CONVERSION ERROR value is passed on as an
                // argument of the UDF.
                SqlLiteralExpr defaultReturnValue = Sql.LiteralExpr(defaultClause.ReturnValue);
                argumentList.AddRange([Sql.Argument(defaultReturnValue)]);
            }

            // The format is added after the default, so the UDF receives the arguments in the
            // order value, default, format.
            SqlArgumentBase? formatArgument = FunctionArgumentUtils.GetArgumentAt(node, 1);
            if (formatArgument != null)
            {
                argumentList.Add(formatArgument);
            }

            if (!requiresUdf)
            {
                return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(argumentList));
            }

            // With no UdfManager the null-conditional yields null, which is returned as the
            // result.
            return ctx.UdfManager?.GetUdfInvocation(ToNumberUdf, Sql.ArgumentList(argumentList), ctx)!;
        }
    }
}
