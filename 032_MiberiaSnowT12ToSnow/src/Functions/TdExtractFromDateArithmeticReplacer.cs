/*
 * Rewrites EXTRACT calls selected by the "EXTRACT" key. IsApplicable skips error nodes and lets
 * the helper match date arithmetic, filling the match record that NewNode then receives by ref.
 * The DATEADD form is emitted only when the match is flagged as an integer offset and the helper
 * also resolves the numeric offset. Every other match is returned with a pending review comment.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

#nullable enable

namespace Miberia.Snow.T12ToSnow.Functions
{
    /// <summary>
    /// Rewrites T12 EXTRACT(... FROM date + number) as an EXTRACT over a DATEADD
    /// when the numeric offset resolves to an integer; otherwise a pending review
    /// comment is added to the node.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExtractFromDateArithmeticReplacer
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr,
            T12ToSnowReplacerContext, TdExtractFromDateArithmeticMatch>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// Shares the EXTRACT key with the minus-day-interval replacer, which declares High rather
        /// than Medium priority.
        /// </summary>
        protected override object SelectionKey => "EXTRACT";

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext context,
            out TdExtractFromDateArithmeticMatch localCtx)
        {
            localCtx = default;
            if (node.IsError)
                return false;

            return TdExtractFromDateArithmeticHelper.TryMatchDateLiteralNumericArithmetic(node, context, out localCtx);
        }

        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx,
            ref TdExtractFromDateArithmeticMatch localCtx)
        {
            if (localCtx.IsIntegerOffset && TdExtractFromDateArithmeticHelper.TryResolveNumericOffset(node, localCtx, out var numericOffset))
            {
                // The with-expression copies the record with the resolved offset; because localCtx
                // is a ref parameter, the caller also sees the updated match.
                localCtx = localCtx with { OffsetExpr = numericOffset };
                return TdExtractFromDateArithmeticHelper.EmitDateAddExtract(node, localCtx, ctx);
            }
            return TdExtractFromDateArithmeticHelper.AddPendingReviewComment(node, ctx, EwiProcessor, localCtx.ExtractType);
        }
    }
}
