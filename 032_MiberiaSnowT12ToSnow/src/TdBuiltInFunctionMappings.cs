#region Usings

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;

#endregion

namespace Miberia.Snow.T12ToSnow
{

    /// <summary>
    /// Represents a collection of built-in Teradata SQL function mappings to their Snowflake equivalents.
    /// </summary>
    /// <remarks>This class extends the base class to provide specific mappings for functions that do not have
    /// direct equivalents except the parameters in Teradata SQL. Use this collection to
    /// correctly convert Teradata functions or values to their semantically similar functions in Snowflake.</remarks>
    [Export(typeof(TdBuiltInFunctionMappings))]
    public class TdBuiltInFunctionMappings : BuiltInFunctionMappings
    {
        /// <summary>
        /// Gets the collection of new function mappings to be added to the built-in function set.
        /// </summary>
        public override ImmutableDictionary<string, FunctionMapping> NewMappings =>
            ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
                .Add("ADD_MONTHS", new FunctionMapping("ADD_MONTHS"))
                .Add("ANY", new FunctionMapping("ANY"))
                .Add("BITAND", new FunctionMapping("BITAND"))
                .Add("BITNOT", new FunctionMapping("BITNOT"))
                .Add("BITOR", new FunctionMapping("BITOR"))
                .Add("BITXOR", new FunctionMapping("BITXOR"))
                .Add("BIT_LENGTH", new FunctionMapping("BIT_LENGTH"))
                .Add("CHAR", new FunctionMapping("LEN"))
                .Add("CHARACTERS", new FunctionMapping("LEN"))
                .Add("CHARS", new FunctionMapping("LEN"))
                .Add("COLEXPR", new FunctionMapping("COLEXPR"))
                .Add("CUBE", new FunctionMapping("CUBE"))
                .Add("CURRENT_TIME", new FunctionMapping("CURRENT_TIME"))
                .Add("DATE", new FunctionMapping("CURRENT_DATE"))
                .Add("DAYOFMONTH", new FunctionMapping("DAYOFMONTH"))
                .Add("DAYOFWEEK", new FunctionMapping("TD_DAY_OF_WEEK_UDF"))
                .Add("DAY_OF_MONTH", new FunctionMapping("DAYOFMONTH"))
                .Add("DAY_OF_WEEK", new FunctionMapping("TD_DAY_OF_WEEK_UDF"))
                .Add("EDITDISTANCE", new FunctionMapping("EDITDISTANCE"))
                .Add("EXTRACT", new FunctionMapping("EXTRACT"))
                .Add("GETBIT", new FunctionMapping("GETBIT"))
                .Add("INITCAP", new FunctionMapping("INITCAP"))
                .Add("MCHARACTERS", new FunctionMapping("LENGTH"))
                .Add("MONTH", new FunctionMapping("MONTH"))
                .Add("MONTHS_BETWEEN", new FunctionMapping("MONTHS_BETWEEN_UDF"))
                .Add("MONTH_OF_CALENDAR", new FunctionMapping("TD_MONTH_OF_CALENDAR_UDF"))
                .Add("NEXT_DAY", new FunctionMapping("NEXT_DAY"))
                .Add("OADD_MONTHS", new FunctionMapping("ADD_MONTHS"))
                .Add("OREPLACE", new FunctionMapping("OREPLACE_UDF"))
                .Add("REGR_R2", new FunctionMapping("REGR_R2"))
                .Add("SKEW", new FunctionMapping("SKEW"))
                .Add("SOUNDEX", new FunctionMapping("SOUNDEX_P123"))
                .Add("STRTOK", new FunctionMapping("STRTOK"))
                .Add("TD_DAY_OF_CALENDAR", new FunctionMapping("TD_DAY_OF_CALENDAR_UDF"))
                .Add("TD_DAY_OF_MONTH", new FunctionMapping("DAYOFMONTH"))
                .Add("TD_DAY_OF_WEEK", new FunctionMapping("TD_DAY_OF_WEEK_UDF"))
                .Add("TD_DAY_OF_YEAR", new FunctionMapping("DAYOFYEAR"))
                .Add("TD_LEFT", new FunctionMapping("LEFT"))
                .Add("TD_MONTH_OF_CALENDAR", new FunctionMapping("TD_MONTH_OF_CALENDAR_UDF"))
                .Add("TD_MONTH_OF_YEAR", new FunctionMapping("MONTH"))
                .Add("TD_QUARTER_OF_YEAR", new FunctionMapping("QUARTER"))
                .Add("TD_RIGHT", new FunctionMapping("RIGHT"))
                .Add("TD_WEEK_OF_CALENDAR", new FunctionMapping("TD_WEEK_OF_CALENDAR_UDF"))
                .Add("TD_WEEK_OF_YEAR", new FunctionMapping("TD_WEEK_OF_YEAR_UDF"))
                .Add("TD_YEAR_OF_CALENDAR", new FunctionMapping("YEAR"))
                .Add("TEMPORAL_TIMESTAMP", new FunctionMapping("CURRENT_TIMESTAMP"))
                .Add("TIME", new FunctionMapping("CURRENT_TIME"))
                .Add("TO_BINARY", new FunctionMapping("TO_BINARY"))
                .Add("TO_CHAR", new FunctionMapping("TO_CHAR"))
                .Add("TO_DATE", new FunctionMapping("TO_DATE"))
                .Add("TO_NUMBER", new FunctionMapping("TRY_TO_NUMBER"))
                .Add("WEEK_OF_CALENDAR", new FunctionMapping("TD_WEEK_OF_CALENDAR_UDF"))
                .Add("YEAR", new FunctionMapping("YEAR"))
        .Add("TD_WEEK_END", new FunctionMapping("TD_WEEK_END_UDF"))
        .Add("TD_WEEK_BEGIN", new FunctionMapping("TD_WEEK_BEGIN_UDF"));
        

        /// <summary>
        /// Gets the collection of function names that are explicitly considered invalid for this context.
        /// </summary>
        public override IEnumerable<string> InvalidMappings =>
            new[]
            {
                "SOUNDEX",
                "DATE"
            };
    }
}
