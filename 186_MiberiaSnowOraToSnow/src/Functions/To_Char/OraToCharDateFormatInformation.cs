/*
 * Supplies the Oracle-specific data that a TO_CHAR date format transformer reads. This covers
 * padding widths for elements whose target output is shorter, inline expression builders for WW,
 * YYY and case-aware MON, and a function mapping for DY. The builders are static and compose AST
 * nodes through the shared SqlEmit instance, wrapping the input in TO_CHAR, DAYOFYEAR, TRUNC,
 * RIGHT, UPPER or LOWER calls. Every dictionary lookup ignores key case, and the constructor adds
 * DY to inherited collections as a case-sensitive, regex-disambiguated element.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.OraToSnow.Functions.To_Char
{
    public class OraToCharDateFormatInformation : AnsiToCharFormatTransformationInformationProvider
    {
        private const string DaynameShort = "DAYNAME_SHORT_UDF";
        private const string DayOfYear = "DAYOFYEAR";
        private const string FourDigitYearFormat = "YYYY";
        private const string ShortMonthNameFormat = "MON";
        /// <summary>
        /// Used with RIGHT to keep the last three characters of a four-digit year, so 2025 yields
        /// '025'.
        /// </summary>
        private const int LastThreeYearDigitsLength = 3;
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private const string Trunc = "TRUNC";

        public override Dictionary<string, FormatElementPadding> FormatElementResultPadding { get; } =
            new Dictionary<string, FormatElementPadding>(StringComparer.OrdinalIgnoreCase)
            {
                /* TO_CHAR accepts 3 digits input for DDD but snowflake returns only 2 digits */
                { "DDD", FormatElementPadding.ZeroPad(3) },
                /* TO_CHAR accepts 5 digits input for SSSSS but snowflake returns only 4 digits */
                { "SSSSS", FormatElementPadding.ZeroPad(5) },
                { "IW", FormatElementPadding.ZeroPad(2) },
                { "WW", FormatElementPadding.ZeroPad(2) },
                { "CC", FormatElementPadding.ZeroPad(2) },
                { "RM", FormatElementPadding.SpacePadRight(4) },
            };

        /// <summary>
        /// Each builder takes the TO_CHAR input expression and returns an expression producing that
        /// element's text.
        /// </summary>
        public override Dictionary<string, Func<SqlExpr, SqlExpr>> FormatElementsToInlineMappings { get; } =
            new Dictionary<string, Func<SqlExpr, SqlExpr>>(StringComparer.OrdinalIgnoreCase)
            {
                /* TO_CHAR( DATE '2025-02-09', 'WW' )
                   -> CAST((TRUNC((DAYOFYEAR(DATE '2025-02-09') - 1) / 7) + 1) AS VARCHAR) */
                { "WW", BuildWeekOfYearInline },
                { "YYY", BuildLastThreeYearDigitsInline },
            };

        /// <summary>
        /// These builders also receive a result-case string, though the key lookup itself still
        /// ignores case.
        /// </summary>
        public override Dictionary<string, Func<SqlExpr, string, SqlExpr>>
            CaseSensitiveFormatElementsToInlineMappings { get; } =
            new Dictionary<string, Func<SqlExpr, string, SqlExpr>>(StringComparer.OrdinalIgnoreCase)
            {
                { "MON", BuildShortMonthNameInline },
            };

        public OraToCharDateFormatInformation()
        {
            /* Oracle day names: default locale(English) – can also accept locale parameters,
             * e.g. ('DAY, NLS_DATE_LANGUAGE = French').
             * default - TO_CHAR(date, 'DAY') - gives names starting with first letter upper case(e.g.Friday), the remaining letters all lower case.
             * MON - TO_CHAR(date, 'MON') – returns abbreviated month in uppercase.
             *  e.g., JAN, FEB. The length of the returned value is always three.
             *
             * The 'DY' format element is mapped to a function returning the abbreviated day name.
             */
            this.FormatElementsToFunctionMappings.Add("DY", DaynameShort);
            this.CaseSensitiveFormatElements.Add("DY");
            // The lookarounds stop DY from matching inside DDY or DYY by rejecting a D before it
            // and a Y after it.
            this.AmbiguousFormatElementsMatchingRegex.Add("DY", "(?<!D)DY(?!Y)");
        }

        private static SqlExpr BuildShortMonthNameInline(SqlExpr input, string resultCase)
        {
            SqlExpr converted = BuildToChar(input, ShortMonthNameFormat);

            // Only the exact strings 'uppercase' and 'lowercase' add a wrapper. Any other value,
            // including null, returns the bare TO_CHAR(input, 'MON') call.
            return resultCase switch
            {
                "uppercase" => WrapWithCaseFunction(converted, "UPPER"),
                "lowercase" => WrapWithCaseFunction(converted, "LOWER"),
                _ => converted
            };
        }

        /// <summary>
        /// Builds TO_CHAR(input, 'format') with the format as a string literal, shared by the MON
        /// and YYY builders.
        /// </summary>
        private static SqlExpr BuildToChar(SqlExpr input, string format)
            => Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_CHAR"),
                Sql.ArgumentList(new[]
                {
                    Sql.Argument(input),
                    Sql.Argument(Sql.LiteralExpr(format))
                })
            );

        private static SqlExpr WrapWithCaseFunction(SqlExpr expression, string functionName) =>
            Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(new[]
                {
                    Sql.Argument(expression)
                })
            );

        /// <summary>
        /// A 2025 date becomes RIGHT(TO_CHAR(d, 'YYYY'), 3), which evaluates to '025'.
        /// </summary>
        private static SqlExpr BuildLastThreeYearDigitsInline(SqlExpr input)
        {
            SqlExpr fourDigitYear = BuildToChar(input, FourDigitYearFormat);

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("RIGHT"),
                Sql.ArgumentList(new[]
                {
                    Sql.Argument(fourDigitYear),
                    Sql.Argument(Sql.LiteralExpr(LastThreeYearDigitsLength))
                })
            );
        }

        /// <summary>
        /// Computes the week as TRUNC((DAYOFYEAR(d) - 1) / 7) + 1, cast to VARCHAR. For 9 February,
        /// DAYOFYEAR is 40, 39 / 7 is about 5.57, TRUNC gives 5, and adding 1 yields week 6.
        /// </summary>
        private static SqlExpr BuildWeekOfYearInline(SqlExpr input)
        {
            var dayOfYear = Sql.FunctionExpr(
                Sql.SingleNameExpr(DayOfYear),
                Sql.ArgumentList(new[]
                {
                    Sql.Argument(input)
                })
            );

            // Subtracting one first keeps days 1 to 7 in week 1, so day 8 starts week 2.
            var adjustDayOfYearByOne = Sql.ParenthesizedExpr(
                new List<SqlExpr> { Sql.Minus(dayOfYear, Sql.SignedNumericLiteral(1)) }
            );

            var daysDividedBySeven = Sql.FunctionExpr(
                Sql.SingleNameExpr(Trunc),
                Sql.ArgumentList(new[]
                {
                    Sql.Argument(Sql.Div(adjustDayOfYearByOne, Sql.SignedNumericLiteral(7)))
                })
            );

            // The sum gets its own parenthesized node before the cast, giving the shape shown in
            // the WW mapping example.
            var addWithFirstWeekAdjustment = Sql.ParenthesizedExpr(
                new List<SqlExpr> { Sql.Plus(daysDividedBySeven, Sql.SignedNumericLiteral(1)) }
            );

            return Sql.ExplicitCast(
                addWithFirstWeekAdjustment,
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VarChar))
            );
        }
    }
}
