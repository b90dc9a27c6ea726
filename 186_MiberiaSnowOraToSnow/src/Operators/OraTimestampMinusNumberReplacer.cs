/*
 * Rewrites a subtraction of a constant number of days from an operand whose type cannot be
 * resolved into a DATEADD call. IsApplicable folds the right operand into an exact fraction with
 * TryEvaluateDays. It rejects the node if the left side also folds or has a known type. For whole
 * day counts it also requires an ancestor that shows a datetime is involved. NewNode folds the
 * right side again, lets TryPickUnit choose the coarsest unit that gives an integer amount, and
 * otherwise multiplies the original expression by SecondsPerDay. All arithmetic runs on the nested
 * Rational struct, whose operations report overflow as a false result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Operator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Snow.OraToSnow.Operators
{
    /// <summary>
    /// Rewrites an Oracle "datetime - number" subtraction, where the number is a constant day count,
    /// into a DATEADD call. The largest unit (day, hour, minute, second, millisecond) that expresses
    /// the amount as an exact integer is chosen; otherwise the day count is multiplied by 86400 and
    /// subtracted as seconds.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraTimestampMinusNumberReplacer : OraSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext>
    {
        private const string Day = "day";
        private const string Hour = "hour";
        private const string Minute = "minute";
        private const string Second = "second";
        private const string Millisecond = "millisecond";
        private const string ToChar = "TO_CHAR";
        /// <summary>
        /// Used both as the seconds scale in TryPickUnit and as the literal multiplier in the
        /// BuildDateAddSeconds fallback, so the two paths agree on day length.
        /// </summary>
        private const int SecondsPerDay = 86400;

        protected override bool IsApplicable(SqlBinaryOperation node, OraToSnowContext context)
        {
            if (node.Operator.Kind != Operator.Minus)
            {
                return false;
            }

            // The right side must fold to a constant while the left must not: "5 - 2" folds on
            // both sides and is left alone, as is any right operand that overflows or divides by
            // zero.
            if (!TryEvaluateDays(node.Right, out var rightDays)
                || TryEvaluateDays(node.Left, out _))
            {
                return false;
            }

            // Only an untyped left operand qualifies; a typed date is OraSubtractionWithDatesReplacer's.
            var leftType = ResolveType(node.Left, context);
            if (leftType != null)
            {
                return false;
            }

            // A fractional day count such as 0.5 qualifies on its own. A whole count such as 3
            // needs a datetime ancestor as extra evidence, because "x - 3" could just as well be
            // plain numeric subtraction.
            if (rightDays.IsWhole
                && !IsDatetimeContext(node, context))
            {
                return false;
            }

            return true;
        }

        protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            // Folds the right side again instead of relying on a value kept from IsApplicable, and
            // leaves the node unchanged if the fold now fails.
            if (!TryEvaluateDays(node.Right, out var days))
            {
                return node;
            }

            SqlExpr newNode;

            // Example: right side 1.5 gives 3/2 days, which is not whole in days but is 36 in
            // hours, so the result is DATEADD(hour, -36, left).
            if (TryPickUnit(days, out var unit, out var amount))
            {
                newNode = BuildDateAdd(unit, amount, node.Left);
            }
            else
            {
                newNode = BuildDateAddSeconds(node.Right, node.Left);
            }

            ctx.CurrentItem.SourceBuilder.CopyDecorations(newNode, node, true);
            return newNode;
        }

        /// <summary>
        /// Walks every ancestor returned by context.GetParents() and succeeds on the first TO_CHAR
        /// with a date-like format, or on the first comparison where either side is a datetime
        /// expression. Nesting depth is not limited.
        /// </summary>
        private static bool IsDatetimeContext(SqlBinaryOperation node, OraToSnowContext context)
        {
            foreach (var parent in context.GetParents())
            {
                if (parent is SqlFunctionExpr function
                    && IsDateFormatToChar(function))
                {
                    return true;
                }

                if (parent is SqlBinaryOperation binary
                    && IsComparison(binary.Operator.Kind)
                    && (IsDatetimeExpr(binary.Left, context) || IsDatetimeExpr(binary.Right, context)))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsComparison(Operator kind)
        {
            return kind switch
            {
                Operator.Equal
                    or Operator.NotEq
                    or Operator.Different
                    or Operator.LessThan
                    or Operator.GreaterThan
                    or Operator.LtEquals
                    or Operator.GtEquals => true,
                _ => false,
            };
        }

        /// <summary>
        /// The format check is a case-insensitive substring test. For example, 'YYYY-MM-DD' matches
        /// on "YY", while a purely numeric mask like '999.99' matches none of the tokens.
        /// </summary>
        private static bool IsDateFormatToChar(SqlFunctionExpr function)
        {
            if (!string.Equals(function.GetFunctionName(), ToChar, StringComparison.OrdinalIgnoreCase)
                || !OraDateFormatLiteral.TryGetFormatLiteral(function, out var fmt))
            {
                return false;
            }

            return fmt.Contains("YY", StringComparison.OrdinalIgnoreCase)
                || fmt.Contains("DD", StringComparison.OrdinalIgnoreCase)
                || fmt.Contains("HH", StringComparison.OrdinalIgnoreCase)
                || fmt.Contains("MI", StringComparison.OrdinalIgnoreCase)
                || fmt.Contains("SS", StringComparison.OrdinalIgnoreCase)
                || fmt.Contains("MON", StringComparison.OrdinalIgnoreCase)
                || fmt.Contains("MM", StringComparison.OrdinalIgnoreCase);
        }

        private static readonly HashSet<string> DateFunctionNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "TO_DATE",
            "TO_TIMESTAMP",
            "TO_TIMESTAMP_TZ",
            "TO_TIMESTAMP_LTZ",
            "SYSTIMESTAMP",
            "CURRENT_DATE",
            "CURRENT_TIMESTAMP",
            "LOCALTIMESTAMP",
        };

        /// <summary>
        /// An expression counts as datetime if it is SYSDATE, a call to one of DateFunctionNames,
        /// or an expression whose resolved type is Date, Time or Datetime. A null resolved type
        /// falls through to false.
        /// </summary>
        private static bool IsDatetimeExpr(SqlExpr expr, OraToSnowContext context)
        {
            expr = expr.GetSingleInnerExpr();
            if (expr is OraSysdateFunction)
            {
                return true;
            }

            if (expr is SqlFunctionExpr fn)
            {
                var fnName = fn.GetFunctionName();
                if (fnName != null && DateFunctionNames.Contains(fnName))
                {
                    return true;
                }
            }

            var type = ResolveType(expr, context)?.Value;
            return type is SqlType.Date or SqlType.Time or SqlType.Datetime;
        }

        /// <summary>
        /// A null result means the type could not be determined, which IsApplicable treats as an
        /// untyped left operand.
        /// </summary>
        private static SqlSymbolType ResolveType(SqlExpr expr, OraToSnowContext context)
        {
            return OraTypeSolver.Instance.GetType(
                expr.GetSingleInnerExpr(),
                key => context.SymbolResolver.GetSymbol(key),
                null,
                false);
        }

        /// <summary>
        /// Tries the units from coarsest to finest and stops at the first scale that turns the day
        /// count into a whole number. Example: 1/24 days is 1/24 in days but 1 in hours, giving
        /// unit hour and amount -1. A count like 1/7 is whole in none of the units, so it returns
        /// false.
        /// </summary>
        private static bool TryPickUnit(Rational days, out string unit, out int amount)
        {
            unit = string.Empty;
            amount = 0;

            foreach (var (candidateUnit, scale) in new[]
            {
                (Day, 1),
                (Hour, 24),
                (Minute, 1440),
                (Second, SecondsPerDay),
                (Millisecond, 1000 * SecondsPerDay),
            })
            {
                // TryScale fails on overflow, so a unit whose scaled value exceeds long is skipped
                // and the loop moves on to the next unit.
                if (days.TryScale(scale, out var scaled)
                    && scaled.IsWhole
                    && scaled.TryWhole(out var whole))
                {
                    var negated = -whole;
                    // Both bounds of int are checked and int.MinValue is excluded as well. This
                    // keeps Math.Abs in BuildDateAdd from throwing OverflowException on a value
                    // with no positive counterpart.
                    if (negated >= int.MinValue && negated <= int.MaxValue && negated != int.MinValue)
                    {
                        unit = candidateUnit;
                        // The amount is stored already negated, because subtracting days is
                        // expressed as adding a negative amount.
                        amount = (int)negated;
                        return true;
                    }
                }
            }

            return false;
        }

        private static SqlExpr BuildDateAdd(string unit, int amount, SqlExpr dateExpr)
        {
            SqlExpr amountExpr;
            // A negative amount is emitted as its absolute value plus a minus sign. For example,
            // -12 becomes a literal 12 with a leading '-', so the literal text itself never
            // carries the sign.
            if (amount >= 0)
            {
                amountExpr = Sql.SignedNumericLiteral(amount);
            }
            else
            {
                amountExpr = Sql.SignedNumericLiteral(Math.Abs(amount), Sql.MinusOperator());
            }

            return BuildDateAdd(unit, amountExpr, dateExpr);
        }

        private static SqlExpr BuildDateAddSeconds(SqlExpr numberOfDays, SqlExpr dateExpr)
        {
            // The fallback keeps the original right-hand expression rather than a folded value,
            // producing -(expr * 86400) seconds. Any non-integral second count is then left to
            // DATEADD's own handling.
            var negativeTimeSpan =
                Sql.Negate(Sql.Mult(numberOfDays, Sql.SignedNumericLiteral(SecondsPerDay)));

            return BuildDateAdd(Second, negativeTimeSpan, dateExpr);
        }

        private static SqlExpr BuildDateAdd(string unit, SqlExpr amountExpr, SqlExpr dateExpr)
        {
            var sql = Sql;
            var args = new List<SqlArgumentBase>
            {
                sql.Argument(sql.SingleNameExpr(sql.Ident(unit))),
                sql.Argument(amountExpr),
                sql.Argument(dateExpr),
            };

            var argList = sql.ArgumentList(args);

            return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"DATEADD"), argList);
        }

        /// <summary>
        /// Folds negations, signed and unsigned numeric literals, and +, -, *, / trees into one
        /// exact Rational. Any unsupported node or any overflowing step makes the whole fold fail.
        /// Example: (1/24) folds to 1/24, and -(2*3) folds to -6.
        /// </summary>
        private static bool TryEvaluateDays(SqlExpr expr, out Rational days)
        {
            days = default;
            expr = expr.GetSingleInnerExpr();

            if (expr is SqlNegate negate
                && TryEvaluateDays(negate.Expr, out var negativeDays))
            {
                days = negativeDays.Negate();
                return true;
            }

            // A leading '+'/'-' sign on the literal is not part of the textual value, so track
            // the sign separately and strip it before parsing the exact decimal value.
            if (expr is SqlSignedNumericLiteral signedNumericLiteral
                && TryParseLiteral(
                    signedNumericLiteral.Literal.Text,
                    signedNumericLiteral.Sign.HasValue && signedNumericLiteral.Sign.Value is SqlMinusOperator,
                    out days))
            {
                return true;
            }

            // Float, Real and Money literals are admitted here but still go through
            // TryParseLiteral, which rejects exponent forms.
            if (expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Float or LiteralKind.Real or LiteralKind.Money } literal
                && TryParseLiteral(literal.Literal.Text, false, out days))
            {
                return true;
            }

            if (expr is not SqlBinaryOperation binary
                || !TryEvaluateDays(binary.Left, out var left)
                || !TryEvaluateDays(binary.Right, out var right))
            {
                return false;
            }

            return binary.Operator.Kind switch
            {
                Operator.Plus => left.TryAdd(right, out days),
                Operator.Minus => left.TrySub(right, out days),
                Operator.Multiply => left.TryMul(right, out days),
                Operator.Divide => left.TryDiv(right, out days),
                _ => false,
            };
        }

        /// <summary>
        /// Builds the value as an integer over a power of ten. Example: "-.25" flips negative, the
        /// empty integer part becomes "0", fracPart "25" gives scale 100 and value 25, so the
        /// result is Create(-25, 100) = -1/4.
        /// </summary>
        private static bool TryParseLiteral(string text, bool negative, out Rational days)
        {
            days = default;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // Keep the value exact: parse only a plain decimal (digits with at most one '.').
            // Floats in exponent notation (e.g. '1e2') are rejected so they simply stay skipped.
            text = text.Trim();

            // Remove leading sign. A '-' inverts `negative`.
            if (text[0] == '+')
            {
                text = text[1..];
            }
            else if (text[0] == '-')
            {
                negative = !negative;
                text = text[1..];
            }

            // An empty text after removing the sign, such as a lone "-", is rejected here before
            // any parsing.
            if (text.Contains('e') || text.Contains('E') || text.Length == 0)
            {
                return false;
            }

            var dot = text.IndexOf('.');
            long scale;
            long valueScaled;
            if (dot < 0)
            {
                // NumberStyles.None rejects a second sign, whitespace or group separators, so
                // input such as "--1" fails instead of being misread.
                if (!long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out valueScaled))
                {
                    return false;
                }

                scale = 1;
            }
            else
            {
                var intPart = text[..dot];
                var fracPart = text[(dot + 1)..];
                if (intPart.Length == 0)
                {
                    intPart = "0";
                }

                // A trailing dot with no digits, as in "5.", is rejected. Leading zeros in the
                // fraction stay correct because the scale comes from fracPart's length: "0.05"
                // gives 5/100.
                if (fracPart.Length == 0
                    || !long.TryParse(intPart, NumberStyles.None, CultureInfo.InvariantCulture, out var intValue)
                    || !long.TryParse(fracPart, NumberStyles.None, CultureInfo.InvariantCulture, out var fracValue))
                {
                    return false;
                }

                try
                {
                    scale = 1;
                    // The scale is built with checked arithmetic, so more than 18 fractional
                    // digits overflow long and make the parse fail instead of wrapping.
                    for (int i = 0; i < fracPart.Length; i++)
                    {
                        scale = checked(scale * 10);
                    }

                    valueScaled = checked((intValue * scale) + fracValue);
                }
                catch (OverflowException)
                {
                    return false;
                }
            }

            if (negative)
            {
                valueScaled = -valueScaled;
            }

            days = Rational.Create(valueScaled, scale);
            return true;
        }

        /// <summary>
        /// Instances made through Create are reduced and have a positive denominator, which IsWhole
        /// relies on: 4/2 is stored as 2/1. The raw constructor skips this, but TryMul passes its
        /// product through Create again.
        /// </summary>
        private readonly record struct Rational(long Numerator, long Denominator)
        {
            public bool IsWhole => Denominator == 1;

            public static Rational Create(long numerator, long denominator)
            {
                if (denominator < 0)
                {
                    numerator = -numerator;
                    denominator = -denominator;
                }

                // Gcd returns 1 when both inputs are 0, avoiding a division by zero. A zero
                // numerator with denominator d gives gcd d, so zero is always stored as 0/1.
                var gcd = Gcd(Math.Abs(numerator), denominator);
                return new Rational(numerator / gcd, denominator / gcd);
            }

            public Rational Negate() => Create(-Numerator, Denominator);

            /// <summary>
            /// The numerator is returned as the whole value only when the denominator is 1. For a
            /// non-whole value the out parameter holds a numerator that is not a whole count.
            /// </summary>
            public bool TryWhole(out long whole)
            {
                whole = Numerator;
                return IsWhole;
            }

            public bool TryScale(int scale, out Rational scaled) => TryMul(new Rational(scale, 1), out scaled);

            public bool TryAdd(Rational other, out Rational result) => TryCombine(other, add: true, out result);

            public bool TrySub(Rational other, out Rational result) => TryCombine(other, add: false, out result);

            public bool TryMul(Rational other, out Rational result)
            {
                result = default;
                try
                {
                    var numerator = checked(Numerator * other.Numerator);
                    var denominator = checked(Denominator * other.Denominator);
                    result = Create(numerator, denominator);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }

            public bool TryDiv(Rational other, out Rational result)
            {
                result = default;
                if (other.Numerator == 0)
                {
                    return false;
                }

                // Multiplies by the reciprocal, whose denominator may be negative, for example
                // 1/-3. Create inside TryMul moves the sign to the numerator.
                return TryMul(new Rational(other.Denominator, other.Numerator), out result);
            }

            /// <summary>
            /// Uses cross-multiplication, a/b ± c/d = (ad ± cb)/bd, then reduces. Example: 1/2 +
            /// 1/3 gives (3 + 2)/6 = 5/6. Overflow in any of the four checked steps yields false.
            /// </summary>
            private bool TryCombine(Rational other, bool add, out Rational result)
            {
                result = default;
                try
                {
                    var leftNumerator = checked(Numerator * other.Denominator);
                    var rightNumerator = checked(other.Numerator * Denominator);
                    var numerator = add ? checked(leftNumerator + rightNumerator) : checked(leftNumerator - rightNumerator);
                    var denominator = checked(Denominator * other.Denominator);
                    result = Create(numerator, denominator);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }

            /// <summary>
            /// This is the Euclidean algorithm on non-negative inputs. Example: Gcd(25, 100) goes
            /// 25,100 → 100,25 → 25,0 and returns 25.
            /// </summary>
            private static long Gcd(long left, long right)
            {
                while (right != 0)
                {
                    (left, right) = (right, left % right);
                }

                return left == 0 ? 1 : left;
            }
        }
    }
}
