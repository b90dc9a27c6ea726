/*
 * Rewrites an INSTR call that has a negative literal start and either no occurrence or occurrence
 * 1 into a Snowflake CASE that finds the last match inside the search window. IsApplicable checks
 * the arguments through the base class and then applies the occurrence rule. NewNode reverses both
 * the window and the substring, so that POSITION finds the rightmost match, and then maps that
 * position back to one counted from the left.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Rewrites Oracle negative-start last occurrence to the Snowflake search-window form.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraInstrNegativeOffsetLastOccurrenceReplacer : OraInstrNegativeOffsetReplacerBase
    {
        private const int OccurrenceArgumentIndex = 3;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (!TryGetSearchArguments(node, context, out _, out _, out _))
            {
                return false;
            }

            var arguments = node.ArgumentList.Arguments;
            // With three arguments Oracle's occurrence defaults to 1, so the last match in the
            // window is the one wanted.
            if (arguments.Count == 3)
            {
                return true;
            }

            if (arguments.Count == 4)
            {
                if (arguments[OccurrenceArgumentIndex] is not SqlArgument occurrenceArgument)
                {
                    return false;
                }

                // Only an unsigned literal 1 qualifies here; literal counts above 1 belong to the
                // Nth-occurrence rewrite, and a non-literal occurrence leaves the call untouched.
                return occurrenceArgument.Expr is SqlSignedNumericLiteral literal
                    && TryGetUnsignedInteger(literal, out int occurrence)
                    && occurrence == 1;
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            if (!TryGetSearchArguments(node, ctx, out var stringExpr, out var substringExpr, out var offsetExpr))
            {
                return null;
            }

            // POSITION on the reversed strings gives where the reversed substring starts, counted
            // from the window's end; 0 means there is no match.
            var reversedPosition = BuildFunctionCall(
                "POSITION",
                BuildFunctionCall("REVERSE", substringExpr),
                BuildFunctionCall("REVERSE", BuildSearchWindow(stringExpr, substringExpr, offsetExpr))
            );

            var isNotFound = Sql.Eql(reversedPosition, Sql.SignedNumericLiteral(0));
            // Maps the reversed position p back as LENGTH(window) - p - LENGTH(sub) + 2. Example:
            // window 'abcab' and substring 'ab' reverse to 'bacba' and 'ba', which give p = 1, so
            // 5 - 1 - 2 + 2 = 4, the start of the last 'ab'.
            var found = Sql.Plus(
                Sql.Minus(
                    Sql.Minus(
                        BuildFunctionCall("LENGTH", BuildSearchWindow(stringExpr, substringExpr, offsetExpr)),
                        BuildFunctionCall(
                            "POSITION",
                            BuildFunctionCall("REVERSE", substringExpr),
                            BuildFunctionCall("REVERSE", BuildSearchWindow(stringExpr, substringExpr, offsetExpr))
                        )
                    ),
                    BuildFunctionCall("LENGTH", substringExpr)
                ),
                Sql.SignedNumericLiteral(2)
            );

            // The formula yields a bogus position when nothing is found, so p = 0 is mapped to 0,
            // the value Oracle's INSTR returns for a miss.
            return Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(isNotFound, Sql.SignedNumericLiteral(0)),
                Sql.CaseElse(found)
            ));
        }
    }
}
