/*
 * Renames HASHROW to HASH when the call is an operand of an equality-class comparison whose two
 * sides are both HASHROW calls. The comparison may be =, SqlDifferent, SqlNotEq or the T12
 * TdNotEq. Both sides must have the same nonzero argument count, and the comparison must have no
 * quantifier. Each HASHROW operand is replaced separately. The confirmation issue is added only
 * when the node being replaced is not the comparison's right operand, so one comparison gets one
 * decoration.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Functions;

[System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdHashRowComparisonFunctionReplacer : TdSingleReplaceAstDelegate<
    SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    // High priority assures the 'HASHROW' (regular functy/udf) replacer and udf are not flagged
    // When Replacing HASHROW = HASHROW which should be replace by HASH = HASH
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override object SelectionKey => "HASHROW";

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext context)
    {
        return base.IsApplicable(node, context) &&
               TryGetHashRowComparison(context, out _);
    }

    protected override SqlFunctionExpr NewNode(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext ctx)
    {
        var newFunction = node.Copy(Sql.SingleNameExpr("HASH"), null, ctx);
        if (TryGetHashRowComparison(ctx, out var right) && right != ctx.OriginalNode)
        // This replacement is not correct in all cases, so the EWI will be added.
        {
            this.EwiProcessor.AddEwiDecoration(
                newFunction,
                ctx,
                IssueName.HashRowCompRequiresConfimation);
        }

        return newFunction;
    }

    private static bool TryGetHashRowComparison(
        T12ToSnowReplacerContext context,
        [NotNullWhen(true)] out SqlExpr? comparisonRight)
    {
        comparisonRight = null;
        // A set Alias marks a SOME, ALL or ANY quantifier; such comparisons are rejected, as are
        // parents of any other kind.
        if (!TryGetEqualityClassOperands(context.Parent, out var compLeft, out var compRight, out var hasQuantifier)
            | hasQuantifier) // Clarification is required for SOME, ALL and ANY
        {
            return false;
        }

        if (compLeft is not SqlFunctionExpr functionLeft || compRight is not SqlFunctionExpr functionRight)
        {
            return false;
        }

        var hashRowArgumentsCount = functionLeft.ArgumentList.Arguments.Count;
        // Rejects a zero-argument HASHROW() and mismatched counts such as HASHROW(a, b) =
        // HASHROW(c).
        if (hashRowArgumentsCount == 0 || functionRight.ArgumentList.Arguments.Count != hashRowArgumentsCount)
        {
            return false;
        }

        if (!IsHashRow(functionLeft) || !IsHashRow(functionRight))
        {
            return false;
        }

        // The right operand is returned so the caller can compare it with the node being replaced.
        comparisonRight = compRight;
        return true;
    }

    private static bool TryGetEqualityClassOperands(
        object parent,
        [NotNullWhen(true)] out SqlExpr? left,
        [NotNullWhen(true)] out SqlExpr? right,
        out bool hasQuantifier)
    {
        left = null;
        right = null;
        hasQuantifier = false;

        // The property pattern also excludes a null parent; only these three comparison types
        // count.
        if (parent is SqlComparisonOperation { } comp &&
            comp is SqlEql or SqlDifferent or SqlNotEq)
        {
            left = comp.Left;
            right = comp.Right;
            hasQuantifier = comp.Alias.HasValue;
            return true;
        }

        if (parent is TdNotEq tdNot)
        {
            left = tdNot.Left;
            right = tdNot.Right;
            hasQuantifier = tdNot.Alias.HasValue;
            return true;
        }

        return false;
    }

    private static bool IsHashRow(SqlFunctionExpr function)
    {
        // Quotes are removed and case is ignored, so "hashrow" and "HashRow" both match.
        return string.Equals(
            function.GetFunctionName().RemoveQuotes(),
            "HASHROW",
            StringComparison.OrdinalIgnoreCase);
    }
}
