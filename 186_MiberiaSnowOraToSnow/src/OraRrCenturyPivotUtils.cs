using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Builds Snowflake-compatible expressions for Oracle's <c>RR</c> formatted <c>TO_DATE</c> calls.
    /// </summary>
    public static class OraRrCenturyPivotUtils
    {
        private const int PivotYear = 49;
        private const int YearsInCentury = 100;

        /// <summary>
        /// Builds a Snowflake-compatible expression for Oracle RR date conversion.
        ///
        /// Oracle's RR format maps two-digit years by comparing against a fixed pivot year (49):
        /// - Years 00-49: treated as 21st century (2000s)
        /// - Years 50-99: treated as 20th century (1900s)
        ///
        /// Snowflake's equivalent logic uses the current date as a dynamic pivot reference.
        /// The generated expression compares the input date against the current date to determine
        /// which century the two-digit year should be interpreted in:
        /// - If the input year is in the lower half (0-49), it assumes the same or next century
        /// - If the input year is in the upper half (50-99), it assumes the same or previous century
        ///
        /// Example: In 2026, input year 50 means pivot change to the 1950s, while input year 48 stays in the 2000s.
        /// </summary>
        public static SqlFunctionExpr BuildRrDate(SqlExpr date)
        {
            // This tests the input's own year, not a previous century; the name stands as written.
            SqlExpr isInLowerHalfOfPreviousCentury
                = IsInLowerHalfOfCentury(
                    year: Call(
                        name: "YEAR",
                        arguments: date));

            SqlExpr isInLowerHalfOfCurrentCentury
                = IsInLowerHalfOfCentury(
                    year: Call(
                        name: "YEAR",
                        arguments: Call(
                            name: "CURRENT_DATE",
                            arguments: [])));

            SqlFunctionExpr currentDatePreservingMonthAndDay
                = BuildDateInAdjacentCentury(
                    date: date,
                    isNextCentury: true);

            SqlFunctionExpr currentDatePreservingYear
                = BuildDateInAdjacentCentury(
                    date: date,
                    isNextCentury: false);

            // The four cases: both years low or both high keep the date; input high and current
            // low moves it to the previous century; input low and current high moves it to the
            // next.
            return Call(
                name: "IFF",
                arguments:
                [
                    isInLowerHalfOfPreviousCentury,
                    Call(
                        name: "IFF",
                        arguments:
                        [
                            isInLowerHalfOfCurrentCentury,
                            date,
                            currentDatePreservingMonthAndDay
                        ]),
                    Call(
                        name: "IFF",
                        arguments:
                        [
                            isInLowerHalfOfCurrentCentury,
                            currentDatePreservingYear,
                            date
                        ])
                ]);
        }

        /// <summary>
        /// Builds a Snowflake-compatible expression for Oracle RR date conversion,
        /// falling back to a four-digit year interpretation when the year can be represented using four digits.
        /// </summary>
        /// <param name="tryTwoDigitYearDate">The expression that would produce a correct result using two-digit year interpretation with RR semantics.</param>
        /// <param name="tryFourDigitYearDate">The expression that would produce a correct result using four-digit year interpretation.</param>
        /// <param name="fourDigitYearDate">The original input converted assuming a four-digit year.</param>
        /// <param name="rrDate">The expression that implements RR semantics for two-digit years.</param>
        /// <returns>
        /// A function expression in the format: IFF(tryTwoDigitYearDate IS NOT NULL OR tryTwoDigitYearDate = tryFourDigitYearDate, fourDigitYearDate, rrDate).
        /// </returns>
        public static SqlFunctionExpr BuildRrDateWithFourDigitYearFallback(
            SqlExpr tryTwoDigitYearDate,
            SqlExpr tryFourDigitYearDate,
            SqlExpr fourDigitYearDate,
            SqlExpr rrDate)
        {
            // The condition holds whenever the two-digit parse succeeds, so the equality branch
            // only matters when that parse yields null.
            SqlOr condition = Sql.Or(Sql.NullPredicate(
                    tryTwoDigitYearDate,
                    Sql.NullPredicateIsNotNull(Sql.NotKeyword())),
                Sql.Eql(
                    tryTwoDigitYearDate,
                    tryFourDigitYearDate));

            return Call("IFF",
                condition,
                fourDigitYearDate,
                rrDate);
        }

        /// <summary>
        /// Produces a Snowflake expression that checks whether the given year is in
        /// the lower half (0-49) of its century.
        /// </summary>
        /// <param name="year">The year expression to check.</param>
        /// <returns>
        /// An expression equivalent to <c>MOD(year, 100) &lt;= [PIVOT_YEAR]</c>.
        /// </returns>
        private static SqlExpr IsInLowerHalfOfCentury(SqlExpr year) =>
            Sql.LtEq(
                left: Call(
                    name: "MOD",
                    arguments: [year, Sql.SignedNumericLiteral(YearsInCentury)]),
                right: Sql.SignedNumericLiteral(PivotYear));

        /// <summary>
        /// Emits SQL that places the two-digit year of a date in the century before or after the current one.
        /// </summary>
        /// <param name="date">The date to be moved into a different century.</param>
        /// <param name="isNextCentury">
        /// When <c>true</c>, uses the century after the current one.
        /// <para> When <c>false</c>, uses the century before the current one.
        /// The last two digits of the year, the month and the day are preserved. </para>
        /// </param>
        /// <returns>
        /// A <see cref="SqlFunctionExpr"/> expression that positions <paramref name="date"/>
        /// in the century adjacent to the current one.
        /// When <paramref name="isNextCentury"/> is not true, the expression is equivalent to
        /// <c>DATE_FROM_PARTS((TRUNC(YEAR(CURRENT_DATE) / 100) - 1) * 100 + (YEAR(date) % 100), MONTH(date), DAY(date))</c>.
        /// When <paramref name="isNextCentury"/> is true, the offset is positive rather than negative.
        /// </returns>
        private static SqlFunctionExpr BuildDateInAdjacentCentury(SqlExpr date, bool isNextCentury)
        {
            // TRUNC(YEAR/100) is the century prefix: 2026 / 100 = 20.26, which truncates to 20.
            SqlFunctionExpr year
                = Call(
                    name: "TRUNC",
                    arguments: Sql.Div(
                        left: Call("YEAR", Call(name: "CURRENT_DATE")),
                        right: Sql.SignedNumericLiteral(YearsInCentury)));

            // The default is the previous century, replaced by the next one when requested; in
            // 2026 this gives 19 or 21.
            SqlExpr advancedYear = Sql.Minus(
                left: year,
                right: Sql.SignedNumericLiteral(1));

            if (isNextCentury)
            {
                advancedYear = Sql.Plus(
                    left: year,
                    right: Sql.SignedNumericLiteral(1));
            }

            SqlParenthesizedExpr parenthesizedYear = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(advancedYear));

            // In 2026 with input year 2050, the previous century gives 19 * 100 + 50 = 1950.
            SqlPlus expression
                = Sql.Plus(
                    Sql.Mult(parenthesizedYear, Sql.SignedNumericLiteral(YearsInCentury)),
                    Call(
                        name: "MOD",
                        arguments: [
                            Call(
                                name: "YEAR",
                                arguments: date),
                                Sql.SignedNumericLiteral(YearsInCentury)
                        ]));

            // Month and day are copied unchanged, so a 29 February input moved into a non-leap
            // year depends on how DATE_FROM_PARTS treats an invalid day.
            return Call(
                name: "DATE_FROM_PARTS",
                arguments:
                [
                    expression,
                    Call(
                        name: "MONTH",
                        arguments: date),
                    Call(
                        name: "DAY",
                        arguments: date)
                ]);
        }

        /// <summary>
        /// Every argument is wrapped, and a call with no arguments still gets an empty argument
        /// list, so output such as CURRENT_DATE() keeps its parentheses.
        /// </summary>
        private static SqlFunctionExpr Call(string name, params SqlExpr[] arguments) =>
            Sql.FunctionExpr(
                Sql.SingleNameExpr(name),
                Sql.ArgumentList(
                    arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToList()));

        private static SqlEmit Sql => SqlEmit.Instance;
    }
}
