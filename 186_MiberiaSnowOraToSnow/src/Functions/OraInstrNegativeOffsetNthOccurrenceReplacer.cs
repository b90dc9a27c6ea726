/*
 * Rewrites an INSTR call that has a negative literal start and a literal occurrence above 1 into a
 * Snowflake CASE that counts and locates matches inside the search window. Counting backward to
 * the nth match from the end equals counting forward to match number count - n + 1, so
 * REGEXP_COUNT supplies the total and REGEXP_INSTR the position. The rewrite applies only when the
 * substring is a string literal that matches itself as a regex and cannot overlap itself, because
 * regex counting skips overlapping matches.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Rewrites Oracle negative-start fixed-string INSTR occurrences above one.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraInstrNegativeOffsetNthOccurrenceReplacer : OraInstrNegativeOffsetReplacerBase
    {
        private const int OccurrenceArgumentIndex = 3;
        /// <summary>
        /// Any of these characters would make the literal act as a pattern instead of matching
        /// itself.
        /// </summary>
        private const string RegexMetacharacters = @"\.^$|?*+()[]{}";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (!TryGetSearchArguments(node, context, out _, out var substringExpr, out _))
            {
                return false;
            }

            var arguments = node.ArgumentList.Arguments;
            if (arguments.Count == 4
                && arguments[OccurrenceArgumentIndex] is SqlArgument occurrenceArgument
                && occurrenceArgument.Expr is SqlSignedNumericLiteral literal
                && TryGetUnsignedInteger(literal, out int occurrence)
                && occurrence > 1
                && TryGetStringLiteralValue(substringExpr, out var substring))
            {
                return IsRegexSafeNonOverlappingLiteral(substring);
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            if (!TryGetSearchArguments(node, ctx, out var stringExpr, out var substringExpr, out var offsetExpr)
                || node.ArgumentList.Arguments[OccurrenceArgumentIndex] is not SqlArgument occurrenceArgument)
            {
                return null;
            }

            var occurrence = occurrenceArgument.Expr;
            // Fewer matches than the requested occurrence means there is no nth match from the
            // end, which Oracle reports as 0.
            var isNotFound = Sql.Lt(
                BuildFunctionCall(
                    "REGEXP_COUNT",
                    BuildSearchWindow(stringExpr, substringExpr, offsetExpr),
                    substringExpr
                ),
                occurrence
            );

            // Turns the backward occurrence into a forward one: with 5 matches in the window and
            // occurrence 2, this gives 5 - 2 + 1 = 4, the fourth match from the start.
            var fallbackOccurrence = Sql.Plus(
                Sql.Minus(
                    BuildFunctionCall(
                        "REGEXP_COUNT",
                        BuildSearchWindow(stringExpr, substringExpr, offsetExpr),
                        substringExpr),
                    occurrence),
                Sql.SignedNumericLiteral(1)
            );

            // The search starts at window position 1 and asks for the computed forward occurrence,
            // so the result is the start of the nth match counted from the end.
            var found = BuildFunctionCall(
                "REGEXP_INSTR",
                BuildSearchWindow(stringExpr, substringExpr, offsetExpr),
                substringExpr,
                Sql.SignedNumericLiteral(1),
                fallbackOccurrence
            );

            return Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(isNotFound, Sql.SignedNumericLiteral(0)),
                Sql.CaseElse(found)
            ));
        }

        private static bool IsRegexSafeNonOverlappingLiteral(string substring)
        {
            if (substring.AsSpan().IndexOfAny(RegexMetacharacters.AsSpan()) >= 0)
            {
                return false;
            }

            // Rejects any substring whose first k characters equal its last k characters, for k
            // from 1 to length - 1. For example, 'aa' fails at k = 1 and 'abab' at k = 2, while
            // 'abc' passes. Such a substring could overlap itself, and regex counting would then
            // miss matches.
            for (int overlap = 1; overlap < substring.Length; overlap++)
            {
                if (string.CompareOrdinal(substring, 0, substring, substring.Length - overlap, overlap) == 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
