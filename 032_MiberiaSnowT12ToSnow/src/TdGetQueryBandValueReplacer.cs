/*
 * Replaces GETQUERYBANDVALUE calls with GETQUERYBANDVALUE_UDF and registers the UDF when a manager
 * exists. One-argument calls keep their argument list. Two-argument calls drop the first argument
 * and keep the last. They also get a warning decoration unless the first argument is the signed
 * numeric literal 2.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdGetQueryBandValueReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string GetQueryBandValueUdf = "GETQUERYBANDVALUE_UDF";
        protected override object SelectionKey => "GETQUERYBANDVALUE";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var addEwi = false;
            var argumentList = node.ArgumentList;
            var nameExpr = Sql.SingleNameExpr((SqlIdent)GetQueryBandValueUdf);

            ctx.UdfManager?.AddUDF(GetQueryBandValueUdf, ctx);
            var defaultValueForGetQueryBandValue = "2";

            // Calls with any argument count other than two pass their arguments through unchanged
            // and never get the warning.
            if (argumentList.Arguments.Count == 2)
            {
                var paramValue = node.ArgumentList.Arguments.First.GetExpression() as SqlSignedNumericLiteral;
                argumentList = Sql.ArgumentList(new List<SqlArgumentBase>() { argumentList.Arguments.Last });
                // A non-literal first argument also triggers the warning, since paramValue is then
                // null; e.g. (2, 'k') gives no warning, but (0, 'k') or (col, 'k') does.
                addEwi = paramValue is null || paramValue.Literal.Text != defaultValueForGetQueryBandValue;
            }

            var newNode = Sql.FunctionExpr(nameExpr, argumentList);

            if (addEwi)
            {
                // The decoration is attached to the new node after it is built, so it travels with
                // the returned replacement.
                EwiProcessor.AddEwiDecoration(newNode, ctx, Issues.IssueName.ParameterGetQueryBandValueNotDefault);
            }

            return newNode;
        }
    }
}
