using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// A bare <c>$</c> that is not backed by a number token and sits outside an arithmetic,
    /// comparison, unary or alias context is replaced by a <c>$</c> literal and flagged with an EWI.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlBareDollarOutsideNumericContextReplacer
        : TSqlSingleReplaceAstDelegate<SqlDollarExpression, SqlLiteralExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Load-time replacement priority.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.LOAD;

        /// <summary>
        /// True for a <c>$</c> without a valid number-token location whose parent is not a
        /// calculation, a comparison, a unary expression or an expression alias.
        /// </summary>
        protected override bool IsApplicable(SqlDollarExpression node, TSqlToSnowContext ctx)
        {
            // A `$` backed by a real number token is left as is.
            FullLocation nlocs = default;
            // A location that is found but invalid still counts as having no number token.
            if (node.Number.GetLocation(ctx.CurrentFileLocator, ref nlocs) && nlocs.IsValid)
            {
                return false;
            }
            // In these parent nodes the dollar sign is read as a number, for example $5 + 1, so it
            // is kept.
            return !(ctx.Parent is SqlCalculationOperation or SqlComparisonOperation
                or SqlUnaryExpr or SqlExprAlias);
        }

        /// <summary>
        /// Returns a <c>$</c> literal and registers the dollar-sign EWI with <c>$</c> as its data.
        /// </summary>
        protected override SqlLiteralExpr NewNode(SqlDollarExpression node, TSqlToSnowContext ctx)
        {
            // The literal text is just the sign, and its kind is Dollar rather than a string.
            var lit = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("$", LiteralKind.Money));
            // The EWI goes on the new literal and not on the old node, so it survives the
            // replacement.
            base.EwiProcessor.AddEwiDecoration(lit, ctx, IssueName.DOLLAR_SIGN, default(CommentPos), new string[] { "$" });
            return lit;
        }
    }
}
