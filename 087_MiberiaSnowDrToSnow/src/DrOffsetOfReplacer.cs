using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Replacer for ARRAY_OFFSET_OF/MV_OFFSET_OF/ARRAY_ORDINAL_OF/MV_ORDINAL_OF functions.
    /// Translates to Snowflake's ARRAY_POSITION function with appropriate index adjustment.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrOffsetOfReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// Each key is one of the four function names below; a node reaching NewNode is expected to
        /// carry one of them, and only the two ORDINAL names change the result.
        /// </summary>
        protected override object[] GetSelectionKeys()
        {
            return new object[] { "ARRAY_OFFSET_OF", "MV_OFFSET_OF", "ARRAY_ORDINAL_OF", "MV_ORDINAL_OF" };
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // With fewer than two arguments there is no array or value to rewrite, so the call is
            // returned unchanged rather than producing a half-built ARRAY_POSITION.
            if (node.ArgumentList.Arguments.Count < 2)
                return node;

            var arrayExpr = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();
            var valueExpr = FunctionArgumentUtils.GetArgumentAt(node, 1)?.GetExpression();

            if (arrayExpr == null || valueExpr == null)
                return node;

            // Cast value to VARIANT to match ARRAY_POSITION signature
            var valueVarCast = Sql.ExplicitCast(valueExpr, Sql.VariantType());

            // Build ARRAY_POSITION(value, array)
            var arrayPositionFunc = node.Copy(
                Sql.SingleNameExpr("ARRAY_POSITION"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(valueVarCast),
                    Sql.Argument(arrayExpr)
                }),
                ctx
            );

            // For ORDINAL variants, add 1 for 1-based indexing
            // Check function name case-insensitively to avoid false positives
            var funcName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.Simple).ToUpperInvariant();
            // Only the ORDINAL names get the +1; the OFFSET names return ARRAY_POSITION as is. For
            // example, a result of 2 from ARRAY_POSITION becomes 3 for ARRAY_ORDINAL_OF.
            if (funcName == "ARRAY_ORDINAL_OF" || funcName == "MV_ORDINAL_OF")
            {
                // Add 1: ARRAY_POSITION(...) + 1
                return Sql.Plus(arrayPositionFunc, Sql.SignedNumericLiteral(1));
            }

            return arrayPositionFunc;
        }
    }
}
