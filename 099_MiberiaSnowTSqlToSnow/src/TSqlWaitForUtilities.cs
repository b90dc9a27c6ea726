/*
 * TryGetExactSystemWaitDuration drives the work. It splits the literal's unquoted text on colons,
 * checks shape and clock ranges with the private helpers, and rejoins the parts for
 * TimeSpan.TryParse under the invariant culture. It then accepts only results from zero up to
 * under a day that fall on whole milliseconds. HasMillisecondPrecision is a separate check on the
 * raw text.
 */
using System;
using System.Globalization;
using System.Linq;

using Miberia.AnsiSql.AST;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Literal-shape and clock-component checks for WAITFOR time literals,
    /// paired with a strict parser for durations that can be expressed
    /// as a whole number of milliseconds below one day.
    /// </summary>
    public static class TSqlWaitForUtilities
    {
        /// <summary>
        /// Two or three parts mean hh:mm or hh:mm:ss[.fff]; a bare number or four segments fail
        /// before parsing.
        /// </summary>
        private const int MinimumDirectlyParsedTimeParts = 2;
        private const int MaximumDirectlyParsedTimeParts = 3;
        private const int MaximumHour = 23;
        private const int MaximumMinute = 59;
        private const int MaximumSecond = 59;

        #region "Literal validation"
        /// <summary>
        /// True for a dot anywhere in the raw literal text; the shape is not checked here.
        /// </summary>
        public static bool HasMillisecondPrecision(SqlLiteralExpr literalExpr)
        {
            return literalExpr.Literal.Text.Contains('.');
        }

        internal static bool TryGetExactSystemWaitDuration(SqlLiteralExpr literalExpr, out TimeSpan duration)
        {
            var parts = GetTimeSpanParts(literalExpr);

            if (!HasSupportedWaitForLiteralStructure(parts)
                || !TimeSpan.TryParse(
                    NormalizeTimeSpanParts(parts),
                    CultureInfo.InvariantCulture,
                    out duration))
            {
                duration = default;
                return false;
            }

            // Example: "00:00:05.25" passes the shape check and parses to 5.25 seconds, which is
            // 52,500,000 ticks, an exact 5250 ms, so the result is true. "23:59:59.999" is also
            // accepted.
            return duration.Ticks >= 0
                && duration < TimeSpan.FromDays(1)
                && duration.Ticks % TimeSpan.TicksPerMillisecond == 0
                && duration.Ticks / TimeSpan.TicksPerMillisecond <= int.MaxValue;
        }

        private static bool HasSupportedWaitForLiteralStructure(string[] parts)
        {
            if (parts.Length < MinimumDirectlyParsedTimeParts
                || parts.Length > MaximumDirectlyParsedTimeParts
                || !IsClockComponentInRange(parts[0], MaximumHour)
                || !IsClockComponentInRange(parts[1], MaximumMinute))
            {
                return false;
            }

            if (parts.Length == MinimumDirectlyParsedTimeParts)
            {
                return true;
            }

            // The seconds part may carry one fraction of up to three digits; "05.1.2" splits into
            // three pieces and is rejected.
            var secondParts = parts[2].Split('.');
            if (secondParts.Length > 2 || !IsClockComponentInRange(secondParts[0], MaximumSecond))
            {
                return false;
            }

            return secondParts.Length == 1 || ContainsOnlyDigits(secondParts[1], 3);
        }

        /// <summary>
        /// Both checks together allow one or two ASCII digits with no sign or spaces, then compare
        /// with the maximum. For example, "7" is a valid hour, while "24" and "" are not.
        /// </summary>
        private static bool IsClockComponentInRange(string value, int maximumValue) =>
            ContainsOnlyDigits(value, maximumLength: 2)
            && int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var parsed)
            && parsed <= maximumValue;

        private static bool ContainsOnlyDigits(string value, int maximumLength) =>
            value.Length > 0
            && value.Length <= maximumLength
            && value.All(character => character >= '0' && character <= '9');

        internal static string NormalizeTimeSpanParts(string[] parts) =>
            string.Join(":", parts);

        private static string[] GetTimeSpanParts(SqlLiteralExpr literalExpr) =>
            literalExpr.GetLiteral(LiteralFormat.Unquoted).Split(':');
        #endregion 
    }
}
