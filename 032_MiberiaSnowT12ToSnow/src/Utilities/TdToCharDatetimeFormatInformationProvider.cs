/*
 * Extends the ANSI TO_CHAR datetime provider with T12 format elements by filling the inherited
 * tables in the constructor. The tables hold direct replacement text, regexes that keep short
 * elements from matching inside longer ones, and elements rendered through named functions. E4
 * also gets an inline builder.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Format transformation information provider for data type conversion functions (TO_CHAR) that convert datetime values to strings.
    /// </summary>
    public class TdToCharDatetimeFormatInformationProvider : AnsiToCharFormatTransformationInformationProvider
    {
        private const string DateLong = "DATE_LONG_UDF";
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly (int Value, string Name)[] IsoWeekdayNames =
        {
            (1, "Monday"), (2, "Tuesday"), (3, "Wednesday"), (4, "Thursday"), (5, "Friday"), (6, "Saturday"), (7, "Sunday")
        };
        
        public override IFormatTransformationsInformationProvider FormatPhraseInformationProvider { get; } = new TdDatetimeFormatInformationProvider();

        /// <summary>
        /// Case-insensitive, so e4 is matched like E4.
        /// </summary>
        public override Dictionary<string, Func<SqlExpr, SqlExpr>> FormatElementsToInlineMappings { get; } =
            new(StringComparer.OrdinalIgnoreCase)
            {
                ["E4"] = BuildWeekdayNameInline,
            };

        public TdToCharDatetimeFormatInformationProvider()
        {
            UpdateDirectFormatMappings();
            UpdateAmbiguousFormatElementsMatchingRegex();
            UpdateFormatElementsToFunctionMappings();
        }

        private void UpdateDirectFormatMappings()
        {
            // For example, TS expands to the full 12-hour time "HH12:MI:SS AM", and SYYYY drops
            // the sign to plain YYYY.
            DirectFormatMappings["A.M."] = "AM";
            DirectFormatMappings["DS"] = "MM/DD/YYYY";
            DirectFormatMappings["FF"] = ".FF";
            DirectFormatMappings["P.M."] = "PM";
            DirectFormatMappings["SYYYY"] = "YYYY";
            DirectFormatMappings["TS"] = "HH12:MI:SS AM";
            DirectFormatMappings["TZR"] = "TZH:TZM";
            DirectFormatMappings["X"] = ".";
        }

        private void UpdateAmbiguousFormatElementsMatchingRegex()
        {
            AmbiguousFormatElementsMatchingRegex["FF"] = $"FF(?![0-9])";
            AmbiguousFormatElementsMatchingRegex["HH"] = "HH(?![12])";
            AmbiguousFormatElementsMatchingRegex["D"] = $"(?<!D)D(?![D3LAS])";
            AmbiguousFormatElementsMatchingRegex["I"] = $"(?<!M)I(?![YW])";
            AmbiguousFormatElementsMatchingRegex["W"] = $"(?<![WI])W(?!W)";
            AmbiguousFormatElementsMatchingRegex["Y"] = @"(?<![IY])Y(?![Y,4])";
        }

        /// <summary>
        /// Builds DECODE(DAYOFWEEKISO(input), 1, 'Monday', ..., 7, 'Sunday'). ISO numbering puts
        /// Monday at 1, which is why the table starts there.
        /// </summary>
        private static SqlExpr BuildWeekdayNameInline(SqlExpr input)
        {
            var dayOfWeekIso = Sql.FunctionExpr(Sql.SingleNameExpr("DAYOFWEEKISO"), Sql.ArgumentList(new[] { Sql.Argument(input) }));

            var weekdayArguments = new List<SqlArgumentBase> { Sql.Argument(dayOfWeekIso) };
            foreach (var (value, name) in IsoWeekdayNames)
            {
                weekdayArguments.Add(Sql.Argument(Sql.LiteralExpr(value)));
                weekdayArguments.Add(Sql.Argument(Sql.LiteralExpr(name)));
            }

            return Sql.FunctionExpr(Sql.SingleNameExpr("DECODE"), Sql.ArgumentList(weekdayArguments));
        }

        private void UpdateFormatElementsToFunctionMappings()
        {
            // E4 appears both here and in the inline mappings, and EEEE shares E4's function.
            FormatElementsToFunctionMappings["D3"] = "DAYOFYEAR";
            FormatElementsToFunctionMappings["DL"] = DateLong;
            FormatElementsToFunctionMappings["E4"] = "DAYNAME_LONG_UDF";
            FormatElementsToFunctionMappings["EEEE"] = "DAYNAME_LONG_UDF";
            FormatElementsToFunctionMappings["SCC"] = "CENTURY_UDF";
        }
    }
}
