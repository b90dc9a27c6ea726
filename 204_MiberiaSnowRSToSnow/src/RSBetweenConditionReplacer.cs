using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.RS.SymbolTable;
using System.Collections.Generic;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts BETWEEN predicates that involve character expressions by trimming the expression first.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSBetweenConditionReplacer :
    SingleReplaceAstDelegate<SqlBetweenPredicate, SqlBetweenPredicate, RSToSnowContext,
        RSCharacterIntegerLiteralComparisonLocalContext>
{
    private const string Rtrim = "RTRIM";

    /// <summary>
    /// Applies to character values and numeric string bounds, or values already typed as strings.
    /// </summary>
    /// <param name="node">BETWEEN predicate.</param>
    /// <param name="context">Conversion context.</param>
    /// <returns>True when the predicate should use RTRIM handling.</returns>
    protected override bool IsApplicable(SqlBetweenPredicate node, RSToSnowContext context,
        out RSCharacterIntegerLiteralComparisonLocalContext localCtx)
    {
        // Stays default on the string-typed path, so NewNode sees no literal texts and takes the
        // plain RTRIM branch.
        localCtx = default;

        // The integer-literal bounds check runs first; it needs both bounds numeric and the tested
        // value of character type.
        if (TryGetCharacterBetweenIntegerLiteralTexts(node, context, out IReadOnlyList<string>? literalTexts))
        {
            localCtx.LiteralTexts = literalTexts;
            return true;
        }

        // Only a value typed exactly as VARCHAR qualifies here; other string types fall through as
        // not applicable.
        return IsBetweenConditionWithString(node);
    }

    /// <summary>
    /// Converts a character BETWEEN predicate to integer bounds and RTRIM the value under test.
    /// </summary>
    /// <param name="node">BETWEEN predicate.</param>
    /// <param name="ctx">Conversion context.</param>
    /// <returns>Converted BETWEEN predicate.</returns>
    protected override SqlBetweenPredicate NewNode(SqlBetweenPredicate node, RSToSnowContext ctx,
        ref RSCharacterIntegerLiteralComparisonLocalContext localCtx)
    {
        IReadOnlyList<string>? literalTexts = localCtx.LiteralTexts;
        // Exactly two texts means lower and upper bounds were both recognized as integer literals,
        // in that order.
        if (literalTexts is { Count: 2 } numericLiteralTexts)
        {
            string lower = numericLiteralTexts[0];
            string upper = numericLiteralTexts[1];

            // Both bounds are rebuilt as literal expressions from their texts, while the value
            // under test is RTRIM-wrapped.
            SqlBetweenPredicatePart2 part2 = node.BetweenPredicatePart2.Copy(
                null,
                Sql.LiteralExpr(lower),
                Sql.LiteralExpr(upper),
                ctx);

            return node.Copy(
                Sf.Rtrim(node.LeftExpr),
                part2,
                ctx);
        }

        // The RTRIM call has a single argument: the original left expression.
        SqlArgumentList argumentList = Sql.ArgumentList(
            Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(
                Sql.Argument(node.LeftExpr))
        );

        SqlFunctionExpr trimFunction = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident(Rtrim)),
            argumentList
        );

        // Bounds are left as they were; only the value under test is wrapped in RTRIM.
        return node.Copy(
            trimFunction,
            null
        );
    }

    private static bool TryGetCharacterBetweenIntegerLiteralTexts(
        SqlBetweenPredicate node,
        RSToSnowContext ctx,
        out IReadOnlyList<string>? literalTexts)
    {
        // Both bounds must be integer literals before the operand type is checked; the second test
        // is skipped otherwise.
        return RSCharacterIntegerLiteralComparisonRecognizer.TryGetIntegerLiteralTexts(
                [node.BetweenPredicatePart2.Expr, node.BetweenPredicatePart2.Expr2],
                out literalTexts)
            && RSCharacterIntegerLiteralComparisonRecognizer.IsCharacterOperand(
                node.LeftExpr,
                node,
                ctx);
    }

    // Is BETWEEN predicate has a String type value operand
    private static bool IsBetweenConditionWithString(SqlBetweenPredicate node)
    {
        var sourceType = RSTypeSolver.Instance.GetType(node.LeftExpr);
        return sourceType == SqlType.Varchar;
    }
}
