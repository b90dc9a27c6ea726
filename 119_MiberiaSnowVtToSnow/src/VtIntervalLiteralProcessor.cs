using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow
{
    public class VtIntervalLiteralProcessor : SqlIntervalLiteralProcessor
    {
        private static readonly HashSet<IntervalField> DayTimeFields = new HashSet<IntervalField>
        {                        
            IntervalField.Day,
            IntervalField.Hour,
            IntervalField.Minute,
            IntervalField.Second
        };

        protected override SqlIntervalUnitAliasMapper AliasMapper { get; } =
            new VtIntervalUnitAliasMapper();

        protected override SqlIntervalQualifierAnalyzer QualifierAnalyzer { get; } = 
            new VtIntervalQualifierAnalyzer();

        public VtIntervalLiteralProcessor()
        {
            // Julian year units convert to days: 1 a = 365.25 days, 1 ka = 365250 days.
            UnitMappings["JulianYear"] = new Tuple<IntervalField, double>(IntervalField.Day, 365.25);
            UnitMappings["JulianKiloYear"] = new Tuple<IntervalField, double>(IntervalField.Day, 365.25 * 1000);
        }

        protected override void ExtractValuesFromAnsiInterval(string literal, SqlIntervalQualifier qualifier, SqlIntervalFieldValues fieldValues)
        {
            // Only the qualifier's starting field matters here; the end field is ignored.
            var (start, _) = QualifierAnalyzer.GetIntervalQualifierFields(qualifier);
            // 'Integer.Decimal' values like "0.58333333333333" are ambiguous in ANSI (seconds) vs VT,
            // since VT has fixed qualifiers for each part:
            // "YY.MM", "DD.HH', 'MM.SS', 'YY.MM.DD', 'YY.MM.DD.HH', 'YY.MM.DD.HH.MM', 'YY.MM.DD.HH.MM.SS'
            // https://www.vertica.com/docs/10.0.x/HTML/Content/Authoring/AnalyzingData/SQLReferenceManual/Literals/ExtendingTheYEARTOSECONDQualifierbetweenOldandNewAlg.htm
            //
            // If the start of the qualifier is a DayTime field plus an integer + decimal that can't be mapped to a general interval unit,
            // we can safely compute the interval as a fixed VT literal format.
            if (!DayTimeFields.Contains(start) || Regex.IsMatch(literal, @"(?<quantity>-?\d+(?:\.\d*)?)\s*(?<unit>[a-zA-Z]+)"))
            {
                base.ExtractValuesFromAnsiInterval(literal, qualifier, fieldValues);
            }
            else
            {
                // These literals do not have quantifiers before their units, only implicit units

                ExtractValuesByPosition(literal, start, fieldValues);
            }
        }
    }
}
