/*
 * Adds trimming to IN predicates in the RS->Snow pipeline. When the predicand is character and
 * every list item is recognized as an integer literal, the predicand is passed through Sf.Rtrim
 * and the list is rebuilt from the literal texts. Otherwise, if any list item resolves to a
 * character type, each list item is wrapped in an RTRIM call. The local context carries the
 * literal texts from IsApplicable to NewNode.
 */
namespace Miberia.Snow.RSToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.SymbolTable;
    using Miberia.RS.SymbolTable;
    using Miberia.Snow.Common;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSInConditionReplacer : SingleReplaceAstDelegate<SqlInPredicate, SqlInPredicate, RSToSnowContext, RSCharacterIntegerLiteralComparisonLocalContext>
    {
        /// <summary>
        /// This is the function name used to build the RTRIM calls for list items in the
        /// character-list branch.
        /// </summary>
        private const string Rtrim = "RTRIM";

        protected override bool IsApplicable(SqlInPredicate node, RSToSnowContext context, out RSCharacterIntegerLiteralComparisonLocalContext localCtx)
        {
            localCtx = default;

            // The integer-literal form is checked first. The character-list form is tried only
            // when it fails.
            if (TryGetCharacterInIntegerLiteralTexts(node, context, out var literalTexts))
            {
                localCtx.LiteralTexts = literalTexts;
                return true;
            }

            return IsInConditionWithString(node, context);
        }

        protected override SqlInPredicate NewNode(SqlInPredicate node, RSToSnowContext ctx, ref RSCharacterIntegerLiteralComparisonLocalContext localCtx)
        {
            // A set LiteralTexts means the literal form matched.
            if (localCtx.LiteralTexts is { } literalTexts)
            {
                // For example, `col IN (1, 2)` becomes a trimmed col followed by a list with one
                // literal per recognized text, in the same order.
                var literalValue = Sql.ParenthesizedExpr(
                    literalTexts
                        .Select(literalText => Sql.LiteralExpr(literalText))
                        .Cast<SqlExpr>()
                        .ToList()
                        .ToSeq<SqlExpr, SqlComma>());

                return node.Copy(Sf.Rtrim(node.RowValuePredicand), null, literalValue, ctx);
            }

            // IsApplicable ensures the value is parenthesized here, so the null-conditional never
            // yields null on this path. Each element gets its own RTRIM call, for example `col IN
            // ('A', x)` becomes `col IN (RTRIM('A'), RTRIM(x))`.
            var rtrimmedInPredicateValue = (node.InPredicateValue as SqlParenthesizedExpr)
                ?.Expr
                .Select(element => Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(Rtrim)), Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(element) })))
                .Cast<SqlExpr>()
                .ToList()
                .ToSeq<SqlExpr, SqlComma>();

            // The predicand is passed as null here, so only the list is replaced.
            return node.Copy(null, null, Sql.ParenthesizedExpr(rtrimmedInPredicateValue));
        }

        private static bool TryGetCharacterInIntegerLiteralTexts(
            SqlInPredicate node,
            RSToSnowContext ctx,
            out IReadOnlyList<string> literalTexts)
        {
            // The out value starts as an empty list so that it is assigned on every return path.
            literalTexts = [];

            // This requires a parenthesized list whose items are all recognized as integer
            // literals, plus a character-typed predicand.
            return node.InPredicateValue is SqlParenthesizedExpr parenthesizedExpr
                && RSCharacterIntegerLiteralComparisonRecognizer.TryGetIntegerLiteralTexts(parenthesizedExpr.Expr, out literalTexts)
                && RSCharacterIntegerLiteralComparisonRecognizer.IsCharacterOperand(node.RowValuePredicand, node, ctx);
        }

        private static bool IsInConditionWithString(SqlInPredicate node, RSToSnowContext ctx)
        {
            if (node.InPredicateValue is SqlParenthesizedExpr parenthesizedExpr)
            {
                // A single character-typed element is enough. A list of another shape, such as a
                // subquery, returns false.
                return parenthesizedExpr.Expr
                    .Select(argument => RSTypeSolver.Instance.GetType(argument, key => ctx.SymbolResolver.GetSymbol(key)))
                    .Any(symbolType => symbolType == SqlType.Character);
            }

            return false;
        }
    }
}
