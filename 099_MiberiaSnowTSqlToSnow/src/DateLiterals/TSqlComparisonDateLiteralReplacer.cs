/*
 * Handles comparison nodes in two ways. When the session admits null-safe equality, the comparison
 * becomes an EQUAL_NULL call. Otherwise, date-literal sides are rewritten by the type of the
 * non-literal side. The null-safe test runs in both IsApplicable and NewNode. On that path
 * localCtx stays default and is never read.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

/// <summary>
/// Decides each side of a comparison by the type recovered for the other side. A null-safe
/// equality the session admits becomes an <c>EQUAL_NULL</c> call instead.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlComparisonDateLiteralReplacer :
    TSqlSingleReplaceAstDelegate<SqlComparisonOperation, SqlExpr, TSqlToSnowContext, TSqlDateLiteralContext>
{
    /// <summary>
    /// The replacer runs at high priority.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlComparisonOperation node, TSqlToSnowContext context,
        out TSqlDateLiteralContext localCtx)
    {
        localCtx = default;

        // This returns before any candidate test and leaves localCtx empty. NewNode repeats the
        // same check, so it takes the EQUAL_NULL path before touching the empty context.
        if (TSqlNullSafeEqualityUtils.IsNullSafeEqualityAdmitted(node, context))
        {
            return true;
        }

        // When both sides are candidates, literalOnTheLeft is true, so the right side becomes the
        // resolved operand.
        var literalOnTheLeft = TSqlDateLiteralRewriter.IsCandidateBound(node.Left, out _);
        if (!literalOnTheLeft && !TSqlDateLiteralRewriter.IsCandidateBound(node.Right, out _))
        {
            return false;
        }

        localCtx.Operand = TSqlDateLiteralRewriter.ResolveOperand(GetNonLiteralOperand(node, literalOnTheLeft), context);
        localCtx.Session = TSqlDateLiteralRewriter.ReadSession(node, context);
        // Both sides are decided against the one resolved operand, and either actionable side
        // makes the node applicable.
        return TSqlDateLiteralRewriter.Decide(node.Left, localCtx.Operand, localCtx.Session).IsActionable
               || TSqlDateLiteralRewriter.Decide(node.Right, localCtx.Operand, localCtx.Session).IsActionable;
    }

    protected override SqlExpr NewNode(SqlComparisonOperation node, TSqlToSnowContext ctx,
        ref TSqlDateLiteralContext localCtx)
    {
        if (TSqlNullSafeEqualityUtils.IsNullSafeEqualityAdmitted(node, ctx))
        {
            var equalNull = TSqlNullSafeEqualityUtils.EqualNull(node.Left, node.Right);
            // A SqlEql node gives EQUAL_NULL(left, right) directly. Every other admitted
            // comparison is wrapped in NOT; for example, a <> b becomes NOT EQUAL_NULL(a, b).
            if (node is SqlEql)
            {
                return equalNull;
            }

            return Sql.Not(equalNull, default);
        }

        // Both sides are decided again from the operand and session stored by IsApplicable.
        var left = TSqlDateLiteralRewriter.Decide(node.Left, localCtx.Operand, localCtx.Session);
        var right = TSqlDateLiteralRewriter.Decide(node.Right, localCtx.Operand, localCtx.Session);

        var replacement = node.Copy(
            TSqlDateLiteralRewriter.Apply(node.Left, left),
            default(Option<SqlQuantifierAlias>?),
            TSqlDateLiteralRewriter.Apply(node.Right, right),
            ctx);

        // The marks for both decisions attach to the rebuilt comparison.
        TSqlDateLiteralRewriter.Mark(this.EwiProcessor, replacement, ctx, left, right);
        return replacement;
    }

    /// <summary>
    /// This returns the side opposite the literal that IsApplicable detected.
    /// </summary>
    private static SqlExpr GetNonLiteralOperand(SqlComparisonOperation node, bool literalOnTheLeft)
    {
        return literalOnTheLeft ? node.Right : node.Left;
    }
}
