/*
 * Recognizes and takes apart Oracle NUMTODSINTERVAL expressions during conversion of date
 * arithmetic. TryRead matches a two-argument call with a string-literal unit. TryGetDateDifference
 * narrows that to a DAY interval whose amount is a date subtraction. TryGetShiftSide and
 * ShiftOperands find which operand of a plus or minus is the interval. TryGetWholeSeconds turns a
 * literal amount into a whole number of seconds. Parentheses are removed with Unwrap before every
 * shape or type test, and types come from OraTypeSolver through the context's symbol resolver.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Operators;

namespace Miberia.Snow.OraToSnow
{
    public static class OraNumToDsIntervalShape
    {
        /// <summary>
        /// These are compared against the trimmed, upper-cased unit text that TryRead produces.
        /// </summary>
        public const string SecondUnit = "SECOND";
        public const string DayUnit = "DAY";

        // A literal amount is read as an exact decimal; one with a sub-second residue
        // or beyond MaxIntervalSeconds is not converted.
        public const int SecondsPerDay = 86400;
        public const int SecondsPerHour = 3600;
        public const int SecondsPerMinute = 60;
        public const int HoursPerDay = 24;
        public const int DayFieldWidth = 9;
        public const int TimeFieldWidth = 2;
        /// <summary>
        /// 86,400,000,000,000 is 86,400 × 1,000,000,000. The bound is checked against the literal's
        /// value as written, before it is multiplied by the unit.
        /// </summary>
        private static readonly decimal MaxIntervalSeconds = new decimal(86_400_000_000_000);

        public static SqlExpr Unwrap(SqlExpr expr)
        {
            // The loop strips nested parentheses such as ((x)) fully, each time following the
            // first expression inside.
            while (expr is SqlParenthesizedExpr parenthesized)
            {
                expr = parenthesized.Expr.First;
            }
            return expr;
        }

        // The interval may sit on either side of an addition, but only on the right
        // of a subtraction.
        public static bool TryGetShiftSide(SqlBinaryOperation node, Func<SqlExpr, SqlExpr, bool> isShift, out bool intervalOnRight)
        {
            // Defaults to true so a match on the first check needs no further assignment. The flag
            // only has meaning when the method returns true.
            intervalOnRight = true;
            if (node.Operator.Kind != Miberia.AnsiSql.AST.Operator.Plus && node.Operator.Kind != Miberia.AnsiSql.AST.Operator.Minus)
            {
                return false;
            }
            // isShift receives the candidate interval first and the other operand second. For
            // example, NUMTODSINTERVAL(1,'DAY') + d fails this check, then passes the left-side
            // check below with intervalOnRight set to false.
            if (isShift(node.Right, node.Left))
            {
                return true;
            }
            intervalOnRight = false;
            return node.Operator.Kind == Miberia.AnsiSql.AST.Operator.Plus && isShift(node.Left, node.Right);
        }

        public static (SqlExpr Minuend, SqlExpr Interval) ShiftOperands(SqlBinaryOperation node, bool intervalOnRight)
        {
            // The non-interval operand always comes first, whichever side the interval was on. For
            // example, i + d with intervalOnRight false yields (d, i).
            return intervalOnRight ? (node.Left, node.Right) : (node.Right, node.Left);
        }

        public static bool TryGetAmount(SqlFunctionExpr call, [NotNullWhen(true)] out SqlExpr? amount)
        {
            // Only the first argument is read. A missing argument list, or a first argument that
            // is not an SqlArgument, gives false.
            SqlExpr? argument = (call.ArgumentList?.Arguments.GetArgumentAt(0) as SqlArgument)?.Expr;
            amount = argument == null ? null : Unwrap(argument);
            return amount != null;
        }

        public static bool TryGetDifference(SqlFunctionExpr call, [NotNullWhen(true)] out SqlBinaryOperation? difference)
        {
            difference = null;
            if (!TryGetAmount(call, out SqlExpr? amount))
            {
                return false;
            }
            // Any binary operation is accepted here, not only a subtraction.
            if (amount is SqlBinaryOperation binary)
            {
                difference = binary;
                return true;
            }
            return false;
        }

        public static bool TryRead(
            SqlExpr expr,
            [NotNullWhen(true)] out SqlFunctionExpr? function,
            [NotNullWhen(true)] out SqlExpr? amount,
            out string unit)
        {
            function = null;
            amount = null;
            unit = string.Empty;
            if (Unwrap(expr) is SqlFunctionExpr call &&
                string.Equals(call.GetFunctionName(), "NUMTODSINTERVAL", StringComparison.OrdinalIgnoreCase))
            {
                Sequence<SqlArgumentBase, SqlComma>? arguments = call.ArgumentList?.Arguments;
                // There must be exactly two arguments, and the unit must be a string literal. A
                // unit given as a variable or an expression is rejected.
                if (arguments != null && arguments.Count == 2 &&
                    arguments.GetArgumentAt(0) is SqlArgument amountArg && amountArg.Expr != null &&
                    arguments.GetArgumentAt(1) is SqlArgument unitArg &&
                    unitArg.Expr is SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.QuotedString or LiteralKind.NlString } unitLiteral)
                {
                    function = call;
                    // The amount is returned as written, with any parentheses still around it.
                    // Callers call Unwrap themselves.
                    amount = amountArg.Expr;
                    // Example: the unit text 'day ' loses its quotes to become "day ", is trimmed
                    // to "day", and ends up as "DAY".
                    unit = unitLiteral.Literal.Text.Trim('\'').Trim().ToUpperInvariant();
                    return true;
                }
            }
            return false;
        }

        // Matches NUMTODSINTERVAL(a - b, 'DAY') where the subtraction is between dates,
        // or between a date and an operand whose type cannot be solved.
        public static bool TryGetDateDifference(SqlExpr expr, OraToSnowContext context, [NotNullWhen(true)] out SqlBinaryOperation? difference)
        {
            difference = null;
            // A time-bearing date conversion on either side of the subtraction rules out the
            // match.
            if (TryRead(expr, out _, out SqlExpr? amount, out string unit) && unit == DayUnit &&
                Unwrap(amount!) is SqlBinaryOperation { Operator.Kind: Miberia.AnsiSql.AST.Operator.Minus } binary &&
                !OraDateFormatLiteral.IsTimeBearingDateConversion(binary.Left) &&
                !OraDateFormatLiteral.IsTimeBearingDateConversion(binary.Right))
            {
                bool leftDate = IsOracleDate(binary.Left, context);
                bool rightDate = IsOracleDate(binary.Right, context);
                // Accepted pairs are date–date, date–unresolved and unresolved–date. Two
                // unresolved operands, or a known type that is not a date, are rejected.
                if ((leftDate && (rightDate || IsUnresolved(binary.Right, context))) ||
                    (rightDate && IsUnresolved(binary.Left, context)))
                {
                    difference = binary;
                    return true;
                }
            }
            return false;
        }

        // A DATE operand, or a timestamp-typed name that resolves to a DATE column.
        public static bool IsOracleDate(SqlExpr operand, OraToSnowContext context)
        {
            SqlExpr unwrapped = Unwrap(operand);
            SqlSymbolType? type = OraTypeSolver.Instance.GetType(unwrapped!, key => context.SymbolResolver.GetSymbol(key), null, false);
            if (type?.Value == SqlType.Date)
            {
                return true;
            }
            // A plain name solved as a timestamp is checked again in the symbol table. It still
            // counts as a date when it resolves to a column declared as DATE.
            if (type?.Value == SqlType.Timestamp && unwrapped is SqlExprName name)
            {
                return context.SymbolResolver.GetSymbol(OraSymbolKeyFactory.Instance.CreateKey(name.GetName(NameFormat.PlainText))) is ColumnSymbol column &&
                    column.Type?.Value == SqlType.Date;
            }
            return false;
        }

        // Reads a numeric literal amount in DAY or SECOND units as a whole number of seconds.
        public static bool TryGetWholeSeconds(SqlExpr amount, string unit, out decimal seconds, out bool isIntegerLiteral)
        {
            seconds = 0;
            isIntegerLiteral = false;
            if (TryGetNumericLiteral(amount, out SqlLiteralExpr? literal, out bool negated) &&
                decimal.TryParse(literal.Literal.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal value) &&
                Math.Abs(value) <= MaxIntervalSeconds)
            {
                decimal perUnit;
                if (unit == DayUnit)
                {
                    perUnit = SecondsPerDay;
                }
                else if (unit == SecondUnit)
                {
                    perUnit = 1;
                }
                else
                {
                    return false;
                }

                // Example: 1.5 DAY gives 1.5 × 86400 = 129600, which is whole, so the result is
                // true. 0.5 SECOND gives 0.5, which is not whole, so the result is false.
                seconds = value * perUnit;
                if (negated)
                {
                    seconds = -seconds;
                }
                // Both seconds and isIntegerLiteral are set before the whole-number test. They
                // therefore keep their computed values even when the method returns false.
                isIntegerLiteral = literal.Literal.Kind == LiteralKind.Number;
                // decimal.Truncate drops the fractional part, so equality holds only when there is
                // no sub-second remainder.
                return seconds == decimal.Truncate(seconds);
            }
            return false;
        }

        public static bool TryGetNumericLiteral(SqlExpr amount, [NotNullWhen(true)] out SqlLiteralExpr? literal, out bool negated)
        {
            literal = null;
            SqlExpr inner = Unwrap(amount);
            // One leading minus is recognized, with parentheses allowed on either side of it, as
            // in -(5) or (-5). A double negation such as - -5 leaves a negation where a literal is
            // expected, so it is rejected.
            negated = inner is SqlNegate;
            if (inner is SqlNegate signed)
            {
                inner = Unwrap(signed.Expr);
            }
            if (inner is SqlLiteralExpr
                {
                    Literal.Kind:
                        LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Float or
                        LiteralKind.Number
                } numeric)
            {
                literal = numeric;
                return true;
            }
            return false;
        }

        // An operand whose type cannot be solved.
        public static bool IsUnresolved(SqlExpr operand, OraToSnowContext context)
        {
            // A null result from the type solver is what counts as unresolved. The call matches
            // the one used in IsOracleDate.
            return OraTypeSolver.Instance.GetType(Unwrap(operand)!, key => context.SymbolResolver.GetSymbol(key), null, false) == null;
        }
    }
}
