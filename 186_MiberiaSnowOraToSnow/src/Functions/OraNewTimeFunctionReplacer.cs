/*
 * Rewrites an Oracle NEW_TIME call into a Snowflake DATEADD that shifts the date by the minute
 * difference between two timezone offsets, taken from a fixed table. The rewrite applies only when
 * both timezone arguments are literals found in that table. IsApplicable checks this first, so
 * NewNode can index the table without checking for a missing key. NewNode passes the date argument
 * through WrapInTimestampNtzIfNeeded. That method turns whole-day date arithmetic into nested
 * DATEADD(day, ...) calls and wraps other non-function expressions in TO_TIMESTAMP_NTZ.
 * BuildDateAdd then builds the outer call.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.Snow.Common;
using AST = Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment;


namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary>
    /// Applies when NEW_TIME transforms a timestamp to a different timezone.
    /// NEW_TIME(date, tz1, tz2) -> DATEADD(minute, offset_diff, date)
    /// Timezone offsets are resolved at conversion time using Oracle's fixed timezone abbreviations.
    /// </summary>
    public class OraNewTimeFunctionReplacer : OraSingleReplaceAstDelegate<AST.SqlFunctionExpr, AST.SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Offsets in minutes for each abbreviation. Lookups ignore case, so 'est' and 'EST' match
        /// the same entry, and GetTimezoneText removes quotes and spaces before the lookup.
        /// </summary>
        private static readonly Dictionary<string, int> TimezoneOffsets = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "AST", -240 },
            { "ADT", -180 },
            { "BST", -660 },
            { "BDT", -600 },
            { "CST", -360 },
            { "CDT", -300 },
            { "EST", -300 },
            { "EDT", -240 },
            { "GMT", 0 },
            { "HST", -600 },
            { "HDT", -540 },
            { "MST", -420 },
            { "MDT", -360 },
            { "NST", -210 },
            { "PST", -480 },
            { "PDT", -420 },
            { "YST", -540 },
            { "YDT", -480 },
        };

        private const string Minute = "minute";
        private const string Day = "day";

        /// <summary>
        /// Shared emitter that every builder in this class uses to create AST nodes.
        /// </summary>
        private static AST.SqlEmit Sql => AST.SqlEmit.Instance;

        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

        protected override object[] GetSelectionKeys()
        {
            // Only calls named NEW_TIME are offered to this replacer.
            return new object[] { "NEW_TIME" };
        }

        protected override bool IsApplicable(AST.SqlFunctionExpr node, OraToSnowContext context)
        {
            // Calls with any other argument count are left unchanged, which also guarantees that
            // indexes 0 to 2 exist for GetArgumentExpr.
            if (node.ArgumentList?.Arguments == null || node.ArgumentList.Arguments.Count != 3)
            {
                return false;
            }

            var tz1Expr = GetArgumentExpr(node, 1);
            var tz2Expr = GetArgumentExpr(node, 2);

            // The offset is computed during conversion, so both zone arguments must be literals
            // with text to look up.
            if (!(tz1Expr is AST.SqlLiteralExpr) || !(tz2Expr is AST.SqlLiteralExpr))
            {
                return false;
            }

            var tz1 = GetTimezoneText(tz1Expr);
            var tz2 = GetTimezoneText(tz2Expr);

            // NewNode relies on this check, because it indexes TimezoneOffsets directly and would
            // throw for an unknown name.
            return TimezoneOffsets.ContainsKey(tz1) && TimezoneOffsets.ContainsKey(tz2);
        }

        protected override AST.SqlExpr NewNode(AST.SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var dateExpr = GetArgumentExpr(node, 0);
            var tz1 = GetTimezoneText(GetArgumentExpr(node, 1));
            var tz2 = GetTimezoneText(GetArgumentExpr(node, 2));

            // A time in tz1 is moved to tz2 by adding (tz2_offset - tz1_offset) minutes.
            int tz1Minutes = TimezoneOffsets[tz1];
            int tz2Minutes = TimezoneOffsets[tz2];
            // Example: NEW_TIME(d, 'EST', 'PST') gives -480 - (-300) = -180, so the result is
            // DATEADD(minute, -180, TO_TIMESTAMP_NTZ(d)).
            int offsetDiff = tz2Minutes - tz1Minutes;

            var wrappedDateExpr = WrapInTimestampNtzIfNeeded(dateExpr);

            var dateAddCall = BuildDateAdd(Minute, offsetDiff, wrappedDateExpr);

            return dateAddCall;
        }

        /// <summary>
        /// Recursively wraps a timestamp expression in TO_TIMESTAMP_NTZ() if it isn't
        /// already a (possibly arithmetic-wrapped) function call.
        /// Returns the expression unchanged when it is a SqlFunctionExpr (and therefore
        /// already suitable for use as a DATEADD target).
        /// </summary>
        private static AST.SqlExpr WrapInTimestampNtzIfNeeded(AST.SqlExpr expr)
        {
            // Any function call, including a TO_TIMESTAMP_NTZ or DATEADD built by an earlier
            // rewrite, is returned as it is.
            if (expr is AST.SqlFunctionExpr)
            {
                return expr;
            }

            // expr + literal  or  expr + interval -> DATEADD(day, N, WrapIfNeeded(expr))
            if (expr is AST.SqlPlus plus)
            {
                // Example: d + 7 becomes DATEADD(day, 7, TO_TIMESTAMP_NTZ(d)). The left side is
                // processed recursively, so (d + 1) + 2 becomes DATEADD(day, 2, DATEADD(day, 1,
                // TO_TIMESTAMP_NTZ(d))).
                if (TryGetNumericValue(plus.Right, out int numericPlus))
                {
                    var leftExpr = WrapInTimestampNtzIfNeeded(plus.Left);
                    return BuildDateAdd(Day, numericPlus, leftExpr);
                }

                // Only 'N DAY' intervals are handled. A plus whose right side fits neither case
                // falls through, and the whole expression is wrapped in TO_TIMESTAMP_NTZ.
                if (plus.Right is AST.SqlIntervalLiteral intervalPlus && TryParseIntervalDays(intervalPlus, out int daysPlus))
                {
                    var leftExpr = WrapInTimestampNtzIfNeeded(plus.Left);
                    return BuildDateAdd(Day, daysPlus, leftExpr);
                }
            }

            // expr - literal  or  expr - interval -> DATEADD(day, -N, WrapIfNeeded(expr))
            if (expr is AST.SqlMinus minus)
            {
                if (TryGetNumericValue(minus.Right, out int numericMinus))
                {
                    var leftExpr = WrapInTimestampNtzIfNeeded(minus.Left);
                    // Subtraction negates the parsed amount, so d - 3 becomes DATEADD(day, -3,
                    // ...). BuildDateAdd then emits that minus sign as a separate operator.
                    return BuildDateAdd(Day, -numericMinus, leftExpr);
                }

                if (minus.Right is AST.SqlIntervalLiteral intervalMinus && TryParseIntervalDays(intervalMinus, out int daysMinus))
                {
                    var leftExpr = WrapInTimestampNtzIfNeeded(minus.Left);
                    return BuildDateAdd(Day, -daysMinus, leftExpr);
                }
            }

            // Bare column, string literal, or unrecognised shape -> wrap in TO_TIMESTAMP_NTZ
            return BuildToTimestampNtz(expr);
        }

        /// <summary>
        /// Builds TO_TIMESTAMP_NTZ(expr) with the given expression as its only argument.
        /// </summary>
        private static AST.SqlExpr BuildToTimestampNtz(AST.SqlExpr expr)
        {
            var arguments = new System.Collections.Generic.List<AST.SqlArgumentBase>
            {
                Sql.Argument(expr)
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("TO_TIMESTAMP_NTZ")),
                Sql.ArgumentList(arguments));
        }

        private static bool TryGetNumericValue(AST.SqlExpr expr, out int value)
        {
            // A signed literal holds its sign apart from its digits. The digits are parsed and the
            // value is negated for a minus sign, so -5 yields -5. Text that is not an int, such as
            // 1.5, makes the method return false.
            if (expr is AST.SqlSignedNumericLiteral signed)
            {
                if (int.TryParse(signed.Literal.Text, out value))
                {
                    if (signed.Sign.HasValue && signed.Sign.Value is AST.SqlMinusOperator)
                    {
                        value = -value;
                    }
                    return true;
                }
            }
            else if (expr is AST.SqlLiteralExpr literal && int.TryParse(literal.Literal.Text, out value))
            {
                return true;
            }

            // The out value is reset to 0 on every failing path.
            value = 0;
            return false;
        }

        private static bool TryParseIntervalDays(AST.SqlIntervalLiteral interval, out int days)
        {
            days = 0;
            // Whitespace and then surrounding quotes are trimmed, so '3 DAY' splits into 3 and DAY
            // and gives days = 3. Any other unit, or text with more or fewer than two words,
            // fails.
            var literalText = interval.Literal.Text.Trim().Trim('\'');
            var parts = literalText.Split(' ', StringSplitOptions.RemoveEmptyEntries);

            return parts.Length == 2
                && parts[1].Equals("DAY", StringComparison.OrdinalIgnoreCase)
                && int.TryParse(parts[0], out days);
        }

        private static AST.SqlExpr BuildDateAdd(string dateUnit, int amount, AST.SqlExpr innerExpr)
        {
            // A negative amount is emitted as a minus operator applied to its absolute value; for
            // example, -180 becomes the literal 180 with a MinusOperator sign.
            AST.SqlSignedNumericLiteral amountLit = amount >= 0
                ? Sql.SignedNumericLiteral(amount)
                : Sql.SignedNumericLiteral(Math.Abs(amount), Sql.MinusOperator());

            var arguments = new List<AST.SqlArgumentBase>
            {
                Sql.Argument(Sql.SingleNameExpr(Sql.Ident(dateUnit))),
                Sql.Argument(amountLit),
                Sql.Argument(innerExpr),
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("DATEADD")),
                Sql.ArgumentList(arguments));
        }

        /// <summary>
        /// Reads the positional argument through FunctionArgumentUtils and casts it to SqlArgument.
        /// Callers check the argument count before calling this.
        /// </summary>
        private static AST.SqlExpr GetArgumentExpr(AST.SqlFunctionExpr node, int index)
        {
            var arg = FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, index);
            return ((AST.SqlArgument)arg).Expr;
        }

        /// <summary>
        /// Removes every single quote and trims, so the literal 'PST' yields PST. Non-literal
        /// expressions yield empty text.
        /// </summary>
        private static string GetTimezoneText(AST.SqlExpr expr)
        {
            if (expr is AST.SqlLiteralExpr literal)
            {
                return literal.Literal.Text.Replace("'", string.Empty).Trim();
            }

            return string.Empty;
        }
    }
}
