using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    ///     Replaces the Druid <c>TIME_IN_INTERVAL(timestampExpr, '&lt;start&gt;/&lt;end&gt;')</c> predicate with a
    ///     half-open range check on the timestamp expression:
    ///     <c>(timestampExpr &gt;= '&lt;start&gt;' AND timestampExpr &lt; '&lt;end&gt;')</c>.
    ///     <para>
    ///         Bound resolution order:
    ///         (1) Both bounds are timestamps: they are used directly.
    ///         (2) One bound is an ISO 8601 period: it is resolved against the timestamp on the opposite side.
    ///         (3) Otherwise the call is left unchanged.
    ///     </para>
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimeInIntervalReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// Druid argument positions: the timestamp expression comes first, the interval literal
        /// second.
        /// </summary>
        private const int ValuePosition = 0;
        private const int IntervalPosition = 1;
        private const char IntervalSeparator = '/';

        // Shapes of the emitted bound literals.
        private const string DateOnlyFormat = "yyyy-MM-dd";
        /// <summary>
        /// Seconds precision only; sub-second parts of a parsed instant are dropped from the
        /// emitted literal.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss";

        protected override object SelectionKey => "TIME_IN_INTERVAL";

        /// <summary>
        /// Applicability runs the full bound resolution, so NewNode only sees calls whose interval
        /// literal already resolves.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context)
            => node.ArgumentList.Arguments.Count == 2
               && node.ArgumentList.Arguments[IntervalPosition].GetExpression() is SqlLiteralExpr
               && TryResolveBounds(node.ExtractLiteralArgument(IntervalPosition), out _, out _);

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            SqlExpr? timestampExpr = node.ArgumentList.Arguments[ValuePosition].GetExpression();
            if (timestampExpr is null
                || !TryResolveBounds(node.ExtractLiteralArgument(IntervalPosition), out string? startLiteral, out string? endLiteral))
            {
                return node;
            }

            // Two independent timestampExpr copies are required by Sql.GtEq and Sql.Lt; AST subtrees cannot
            // be shared between sibling parents.
            SqlArgumentList argumentsCopy = node.ArgumentList.Copy(null, ctx);
            // This copy feeds the upper bound while the original expression feeds the lower bound,
            // so neither subtree has two parents.
            SqlExpr otherTimestampExpr = argumentsCopy.Arguments[ValuePosition].GetExpression()!;

            SqlGtEq lowerBound = Sql.GtEq(timestampExpr, Sql.LiteralExpr(startLiteral));
            SqlLt upperBound = Sql.Lt(otherTimestampExpr, Sql.LiteralExpr(endLiteral));

            SqlAnd combined = Sql.And(lowerBound, upperBound);
            return Sql.ParenthesizedExpr(new List<SqlExpr> { combined });
        }

        /// <summary>
        ///     Splits the Druid <c>&lt;interval&gt;</c> literal and resolves it into start and end bound literals
        ///     for a half-open [start, end) check. Returns false when the bounds cannot be resolved; the caller
        ///     then leaves the call untouched.
        /// </summary>
        private static bool TryResolveBounds(string? interval, out string start, out string end)
        {
            start = string.Empty;
            end = string.Empty;

            // A literal with zero or several separators yields a part count other than 2 and is
            // rejected.
            string[] parts = interval!.Split(IntervalSeparator);
            if (parts.Length != 2)
            {
                return false;
            }

            string left = parts[0].Trim();
            string right = parts[1].Trim();

            // Both sides are probed as periods first; a period on both sides, or a timestamp that
            // fails to parse, falls through to false.
            bool leftIsPeriod = DrTimePeriod.TryParse(left, out _, out _);
            bool rightIsPeriod = DrTimePeriod.TryParse(right, out _, out _);

            // Start instant plus a trailing period, e.g. 2024-01-01/P1M gives [2024-01-01,
            // 2024-02-01).
            if (!leftIsPeriod && rightIsPeriod && TryParseInstant(left, out DateTime leftInstant))
            {
                DateTime rightInstant = AddPeriod(leftInstant, right, forward: true);
                FormatBounds(leftInstant, rightInstant, out start, out end);
                return true;
            }
            // A leading period is subtracted from the end instant, e.g. P1D/2024-01-10 gives
            // [2024-01-09, 2024-01-10).
            if (leftIsPeriod && !rightIsPeriod && TryParseInstant(right, out DateTime rightOnlyInstant))
            {
                DateTime periodStartInstant = AddPeriod(rightOnlyInstant, left, forward: false);
                FormatBounds(periodStartInstant, rightOnlyInstant, out start, out end);
                return true;
            }
            if (!leftIsPeriod && !rightIsPeriod
                && TryParseInstant(left, out DateTime leftLiteralInstant)
                && TryParseInstant(right, out DateTime rightLiteralInstant))
            {
                FormatBounds(leftLiteralInstant, rightLiteralInstant, out start, out end);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Strings without an offset are read as UTC and every result is normalized to UTC, so
        /// bounds do not depend on the machine's time zone.
        /// </summary>
        private static bool TryParseInstant(string value, out DateTime instant)
            => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out instant);

        private static void FormatBounds(DateTime startInstant, DateTime endInstant, out string start, out string end)
        {
            // The date-only shape is used only when both bounds fall exactly on midnight.
            string format = startInstant.TimeOfDay == TimeSpan.Zero && endInstant.TimeOfDay == TimeSpan.Zero
                ? DateOnlyFormat
                : DateTimeFormat;
            start = startInstant.ToString(format, CultureInfo.InvariantCulture);
            end = endInstant.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Adds (or subtracts, according to <paramref name="forward"/>) a Druid ISO 8601 period to an instant.
        ///     Unknown units leave the instant unchanged.
        /// </summary>
        private static DateTime AddPeriod(DateTime instant, string period, bool forward)
        {
            // The parse result is ignored because callers only pass strings that already parsed as
            // periods.
            DrTimePeriod.TryParse(period, out int count, out string unit);
            int signedCount = forward ? count : -count;
            return unit switch
            {
                "YEAR"   => instant.AddYears(signedCount),
                "MONTH"  => instant.AddMonths(signedCount),
                "WEEK"   => instant.AddDays(7 * signedCount),
                "DAY"    => instant.AddDays(signedCount),
                "HOUR"   => instant.AddHours(signedCount),
                "MINUTE" => instant.AddMinutes(signedCount),
                "SECOND" => instant.AddSeconds(signedCount),
                _        => instant
            };
        }
    }
}
