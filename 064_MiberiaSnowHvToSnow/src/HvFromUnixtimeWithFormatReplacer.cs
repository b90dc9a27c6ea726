/*
 * Handles two-argument FROM_UNIXTIME: the format argument is converted to a Snowflake pattern when
 * it is a literal and passed with the first argument to the shared builder. A warning decoration
 * is added when the format is a NULL literal, possibly wrapped in casts.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Transform Hive's FROM_UNIXTIME(int, format) to Snowflake's TO_VARCHAR(TO_TIMESTAMP_NTZ(int), 'format').
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUnixtimeWithFormatReplacer : HvFromUnixtimeBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            // Matches only two-argument calls; one-argument calls are left to the no-format
            // replacer.
            return node.ArgumentList.Arguments.Count == 2;
        }
        
        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var timestampArg = node.GetArgumentAt(0);
            var formatExpr = node.GetArgumentAt(1).GetExpression();
            var convertedFormat = HvFromUnixtimeBaseReplacer.ConvertHiveFormatToSnowflake(formatExpr);
            
            var newNode = BuildToVarchar(timestampArg, convertedFormat, ctx);
            // The NULL check looks at the original format expression, while the decoration is
            // attached to the new TO_VARCHAR node.
            if (ContainsNullExpression(formatExpr))
            {
                EwiProcessor.AddEwiDecoration(newNode, ctx, Issues.IssueName.Hv_FromUnixTime_EmptyStringsFormat);
            }
            return newNode;
        }

        /// <summary>
        /// Recurses through cast wrappers to the innermost expression and is true only for a NULL
        /// literal: CAST(NULL AS STRING) gives true, and a cast operand without Value1 gives false.
        /// </summary>
        private bool ContainsNullExpression(SqlExpr expr) =>
            expr switch
            {
                SqlCastSpecification cast when cast.CastOperand.Operand.HasValue1 =>
                    ContainsNullExpression(cast.CastOperand.Operand.Value1),
                SqlExplicitCast explicitCast =>
                    ContainsNullExpression(explicitCast.Expr),
                SqlLiteralExpr literalExpr =>
                    literalExpr.Literal.Kind == LiteralKind.Null,
                _ => false
            };
    }
}
