/*
 * Extracts the date part, value and sign from an interval operand and turns the value into the
 * expression used when subtracting it. TryGetParts recognises two AST shapes: an interval literal
 * with a qualifier, and a BQ interval expression that wraps a value-expression interval.
 * BuildNegatedValue then negates the value unless the interval already carried a minus sign. It
 * relies on NeedsParentheses to decide whether a compound value must be wrapped first.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Shared helpers for transforming BigQuery interval operands used inside DATE_SUB /
    /// DATETIME_SUB / TIMESTAMP_SUB.
    /// </summary>
    internal static class BQSubIntervalHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        internal static bool TryGetParts(SqlExpr intervalArg, out string partText, out SqlExpr valueExpr, out bool hasNegativeSign)
        {
            // Outputs are reset first, so a caller that gets false back sees no sign and a null
            // value.
            partText = string.Empty;
            valueExpr = null;
            hasNegativeSign = false;

            // Matches both INTERVAL (no +/-) and INTERVAL -/+ (with sign)
            if (intervalArg is SqlIntervalLiteral il && il.IntervalQualifier.HasValue)
            {
                // Only the start keyword of the qualifier is read, so a range qualifier
                // contributes just its leading part.
                partText = il.IntervalQualifier.Value.Start.Keyword.Value.Text;
                hasNegativeSign = il.Sign.HasValue && il.Sign.Value is SqlMinusOperator;
                // The literal's digits are rebuilt as a signed numeric literal without the sign;
                // the sign travels separately in hasNegativeSign.
                valueExpr = Sql.SignedNumericLiteral(il.Literal);
                return true;
            }

            if (intervalArg is BQIntervalExpr biExpr && biExpr.Expr is SqlValueExpressionInterval vi)
            {
                partText = vi.IntervalQualifier.Start.Keyword.Value.Text;
                hasNegativeSign = biExpr.Sign.HasValue && biExpr.Sign.Value is SqlMinusOperator;
                valueExpr = vi.ValueExpressionPrimary;
                return true;
            }

            return false;
        }

        /// <summary>Build the (possibly negated) value expression from an interval's inner value.</summary>
        internal static SqlExpr BuildNegatedValue(SqlExpr primary, bool hasNegativeSign)
        {
            // Numeric literals are rebuilt from their literal text. An interval of -5 yields plain
            // 5, and an unsigned 5 yields -5, so the two signs cancel.
            if (primary is SqlSignedNumericLiteral snl)
            {
                return hasNegativeSign
                    ? Sql.SignedNumericLiteral(snl.Literal)
                    : Sql.Negate(Sql.SignedNumericLiteral(snl.Literal));
            }
            // Other values are parenthesized unless NeedsParentheses reports them as atomic, so
            // negating a + b gives -(a + b) rather than -a + b.
            var operand = NeedsParentheses(primary)
                ? Sql.ParenthesizedExpr(new List<SqlExpr> { primary })
                : primary;
            return hasNegativeSign ? operand : Sql.Negate(operand);
        }

        internal static bool NeedsParentheses(SqlExpr expr)
        {
            // Parenthesized expressions, plain or qualified names, literals and function calls are
            // negated directly; anything else, such as binary arithmetic, gets parentheses.
            return !(expr is SqlParenthesizedExpr
                || expr is SqlSingleNameExpr
                || expr is SqlLiteralExpr
                || expr is SqlFunctionExpr
                || expr is SqlQualifiedNameExpr);
        }
    }
}
