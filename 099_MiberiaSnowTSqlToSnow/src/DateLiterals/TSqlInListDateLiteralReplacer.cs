/*
 * Rewrites date literals among the elements of a parenthesized IN list, for both TSql->Snow and
 * Sy->Snow. IsApplicable first runs a cheap scan for any candidate element. Only then does it
 * resolve the predicate's operand and session, storing them in localCtx. NewNode reads those
 * values back, so it relies on IsApplicable having run first. It decides each element, applies the
 * decisions, rebuilds the comma list, and copies the predicate before marking it.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlInListDateLiteralReplacer
    : TSqlSingleReplaceAstDelegate<SqlInPredicate, SqlExpr, TSqlToSnowContext, TSqlDateLiteralContext>
{
    protected override bool IsApplicable(
        SqlInPredicate node,
        TSqlToSnowContext context,
        out TSqlDateLiteralContext localCtx)
    {
        localCtx = default;

        // Any other form of IN value, or a list with no candidate element, is left alone before
        // the costlier operand and session lookups run.
        if (node.InPredicateValue is not SqlParenthesizedExpr parenthesized
            || !parenthesized.Expr.Any(element => TSqlDateLiteralRewriter.IsCandidateBound(element, out _)))
        {
            return false;
        }

        var operand = TSqlDateLiteralRewriter.ResolveOperand(node.RowValuePredicand, context);
        var session = TSqlDateLiteralRewriter.ReadSession(node, context);
        // Stored so NewNode reuses the same operand and session instead of resolving them again.
        localCtx.Operand = operand;
        localCtx.Session = session;

        // A candidate alone is not enough: at least one element's decision must be actionable.
        return parenthesized.Expr.Any(
            element => TSqlDateLiteralRewriter.Decide(element, operand, session).IsActionable);
    }

    protected override SqlExpr NewNode(
        SqlInPredicate node,
        TSqlToSnowContext ctx,
        ref TSqlDateLiteralContext localCtx)
    {
        // Repeats the shape check so a non-parenthesized value is returned unchanged.
        if (node.InPredicateValue is not SqlParenthesizedExpr parenthesized)
        {
            return node;
        }

        var operand = localCtx.Operand;
        var session = localCtx.Session;

        // Materialized once because the decisions are used twice: paired with elements here and
        // passed to Mark.
        var decisions = parenthesized.Expr
            .Select(element => TSqlDateLiteralRewriter.Decide(element, operand, session))
            .ToArray();

        var builder = new SequenceBuilder<SqlExpr, SqlComma>();
        // Zip pairs by position, and the counts match because the decisions come from the same
        // sequence.
        foreach (var (element, decision) in parenthesized.Expr.Zip(decisions))
        {
            builder.Add(TSqlDateLiteralRewriter.Apply(element, decision));
        }

        var copiedValue = parenthesized.Copy(builder.Build(), ctx);
        var copiedNode = node.Copy(null, default, copiedValue, ctx);
        // Marks the copy, which is the returned node, with the decisions for every element.
        TSqlDateLiteralRewriter.Mark(EwiProcessor, copiedNode, ctx, decisions);

        return copiedNode;
    }
}
