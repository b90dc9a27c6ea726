/*
 * Rewrites date-literal bounds of a BETWEEN predicate for the T-SQL to Snowflake translation.
 * IsApplicable fills localCtx with the resolved left operand and the session format. NewNode reads
 * those two values back from localCtx without resolving them again, so it depends on IsApplicable
 * having run first on the same node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

/// <summary>
/// Decides each bound of a <c>BETWEEN</c> predicate by the type recovered for its operand.
/// Either bound may be the literal, and the two are independent.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlBetweenDateLiteralReplacer :
    TSqlSingleReplaceAstDelegate<SqlBetweenPredicate, SqlBetweenPredicate, TSqlToSnowContext, TSqlDateLiteralContext>
{
    protected override bool IsApplicable(SqlBetweenPredicate node, TSqlToSnowContext context,
        out TSqlDateLiteralContext localCtx)
    {
        // The out context must be assigned before the early return, so the false path leaves
        // Operand and Session at their defaults.
        localCtx = default;

        var predicate = node.BetweenPredicatePart2;
        // This cheap syntactic test comes first, so the operand and session are resolved only when
        // at least one bound looks like a literal.
        if (!TSqlDateLiteralRewriter.IsCandidateBound(predicate.Expr, out _)
            && !TSqlDateLiteralRewriter.IsCandidateBound(predicate.Expr2, out _))
        {
            return false;
        }

        // Both bounds are judged against the single type of the tested expression.
        localCtx.Operand = TSqlDateLiteralRewriter.ResolveOperand(node.LeftExpr, context);
        localCtx.Session = TSqlDateLiteralRewriter.ReadSession(node, context);
        // The predicate is applicable when either decision is actionable. For example, an
        // unaffected lower bound with an actionable upper bound still gives true.
        return TSqlDateLiteralRewriter.Decide(predicate.Expr, localCtx.Operand, localCtx.Session).IsActionable
               || TSqlDateLiteralRewriter.Decide(predicate.Expr2, localCtx.Operand, localCtx.Session).IsActionable;
    }

    protected override SqlBetweenPredicate NewNode(SqlBetweenPredicate node, TSqlToSnowContext ctx,
        ref TSqlDateLiteralContext localCtx)
    {
        var predicate = node.BetweenPredicatePart2;
        // The decisions are recomputed from the operand and session that IsApplicable stored.
        var lower = TSqlDateLiteralRewriter.Decide(predicate.Expr, localCtx.Operand, localCtx.Session);
        var upper = TSqlDateLiteralRewriter.Decide(predicate.Expr2, localCtx.Operand, localCtx.Session);

        var replacement = node.Copy(
            null,
            predicate.Copy(
                default(Option<SqlNotKeywordBase>?),
                TSqlDateLiteralRewriter.Apply(predicate.Expr, lower),
                TSqlDateLiteralRewriter.Apply(predicate.Expr2, upper),
                ctx),
            ctx);

        // Both decisions are marked on the new node after it is built.
        TSqlDateLiteralRewriter.Mark(this.EwiProcessor, replacement, ctx, lower, upper);
        return replacement;
    }
}
