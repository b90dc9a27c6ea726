/*
 * Builds the list of helper entries for the language named "Teradata". Each UdfHelper pairs a
 * helper name with the .sql file that holds it. Like TSqlUdfs, the class is exported to MEF under
 * the LanguageUdf contract, so an import of LanguageUdf instances can obtain it. It does nothing
 * beyond building the list once in its constructor.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Utils.UdfsEntities;

/// <summary>
/// Td udfs class.
/// </summary>
[Export(typeof(LanguageUdf))]
public class TdUdfs : LanguageUdf
{
    /// <summary>
    /// This is fixed text. Unlike in TSqlUdfs, most entries below pass no SourceLanguage value that
    /// would match it.
    /// </summary>
    public override string Language => "Teradata";

    /// <summary>
    /// As a get-only auto-property, it is assigned only in the constructor. The reference is fixed
    /// afterwards, although the List itself can still be changed.
    /// </summary>
    public override List<UdfHelper> Helpers { get; }

    /// <summary>
    /// Each instance builds its own List, so two TdUdfs objects never share entries.
    /// </summary>
    public TdUdfs()
    {
        // The capacity of 78 equals the number of entries written below, so the initializer does
        // not regrow the list. Most entries use the two-argument UdfHelper constructor and take
        // whatever language default it defines. STR_UDF is the only entry that passes
        // SourceLanguage.Transact explicitly. Many names share one file: eleven use
        // INTERVAL_UDF.sql, nine use PERIOD_UDF.sql and four use EXPAND_ON_UDF.sql.
        // PERIOD_OVERLAPS_UDF and TD_DAY_OF_WEEK_COMPATIBLE_UDF each appear twice with different
        // files. A List keeps both entries of each pair, in the order written.
        Helpers = new List<UdfHelper>(78)
        {
            new("CHKNUM_UDF", "CHKNUM_UDF.sql"),
            new("DATEADD_UDF", "DATEADD_UDF.sql"),
            new("TIMESTAMP_DIFFERENCE_UDF", "DATE_DIFFERENCE_UDF.sql"),
            new("EXTRACT_TIMESTAMP_DIFFERENCE_UDF", "DATE_DIFFERENCE_UDF.sql"),
            new("DATE_TO_INT_UDF", "DATE_TO_NUMERIC_UDF.sql"),
            new("INT_TO_DATE_UDF", "DATE_TO_NUMERIC_UDF.sql"),
            new("TD_DAY_OF_CALENDAR_UDF", "TD_DAY_OF_CALENDAR_UDF.sql"),
            new("TD_DAY_OF_WEEK_UDF", "TD_DAY_OF_WEEK_UDF.sql"),
            new("TD_DAY_OF_WEEK_COMPATIBLE_UDF", "TD_DAY_OF_WEEK_UDF.sql"),
            new("TD_MONTH_OF_CALENDAR_UDF", "TD_MONTH_OF_CALENDAR_UDF.sql"),
            new("TD_WEEK_OF_CALENDAR_UDF", "TD_WEEK_OF_CALENDAR_UDF.sql"),
            new("DAYNUMBER_OF_MONTH_UDF", "DAYNUMBER_OF_MONTH_UDF.sql"),
            new("DAYNUMBER_OF_YEAR_UDF", "DAYNUMBER_OF_YEAR_UDF.sql"),
            new("COMPUTE_EXPAND_ON_UDF", "EXPAND_ON_UDF.sql"),
            new("EXPAND_ON_UDF", "EXPAND_ON_UDF.sql"),
            new("ROW_COUNT_UDF", "EXPAND_ON_UDF.sql"),
            new("DIFF_TIME_PERIOD_UDF", "EXPAND_ON_UDF.sql"),
            new("GETQUERYBANDVALUE_UDF", "GETQUERYBANDVALUE_UDF.sql"),
            new("CHAR2HEXINT_UDF","CHAR2HEXINT_UDF.sql"),
            new("INSTR_UDF", "INSTR_UDF.sql"),
            new("INTERVAL_TO_MONTHS_UDF", "INTERVAL_UDF.sql"),
            new("INTERVAL_TO_SECONDS_UDF", "INTERVAL_UDF.sql"),
            new("MONTHS_TO_INTERVAL_UDF", "INTERVAL_UDF.sql"),
            new("SECONDS_TO_INTERVAL_UDF", "INTERVAL_UDF.sql"),
            new("INTERVAL_MULTIPLY_UDF", "INTERVAL_UDF.sql"),
            new("INTERVAL_DIVIDE_UDF", "INTERVAL_UDF.sql"),
            new("INTERVAL_ADD_UDF", "INTERVAL_UDF.sql"),
            new("DATETIMEINTERVALADD_UDF", "INTERVAL_UDF.sql"),
            new("TIMEINTERVALADD_UDF", "INTERVAL_UDF.sql"),
            new("TIMEINTERVALSUBTRACT_UDF", "INTERVAL_UDF.sql"),
            new("INTERVALTOINTERVAL_UDF", "INTERVAL_UDF.sql"),
            new("TO_BYTES_HEX_UDF", "TO_BYTES_HEX_UDF.sql"),
            new("JSON_EXTRACT_UDF", "JSON_EXTRACT_UDF.sql"),
            new("JSON_EXTRACT_DOT_NOTATION_UDF", "JSON_EXTRACT_DOT_NOTATION_UDF.sql"),
            new("JULIAN_TO_DATE_UDF", "JULIAN_TO_DATE_UDF.sql"),
            new("JULIAN_TO_TIMESTAMP_UDF", "JULIAN_TO_DATE_UDF.sql"),
            new("MONTHS_BETWEEN_UDF", "MONTHS_BETWEEN_UDF.sql"),
            new("NULLIFZERO_UDF", "NULLIFZERO_UDF.sql"),
            new("NVP_UDF", "NVP_UDF.sql"),
            new("OREPLACE_UDF", "OREPLACE_UDF.sql"),
            new("PERIOD_INTERSECT_UDF", "PERIOD_INTERSECT_UDF.sql"),
            new("PERIOD_OVERLAPS_UDF", "PERIOD_OVERLAPS_UDF.sql"),
            new("PERIOD_END_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_BEGIN_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_LDIFF_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_RDIFF_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_OVERLAPS_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_LAST_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_TO_TIME_UDF", "PERIOD_UDF.sql"),
            new("PERIOD_CONTAINS_UDF", "PERIOD_UDF.sql"),
            new("QUARTERNUMBER_OF_YEAR_UDF", "QUARTERNUMBER_OF_YEAR_UDF.sql"),
            new("ROUND_DATE_UDF", "ROUND_DATE_UDF.sql"),
            new("SUBSTR_UDF", "SUBSTR_UDF.sql"),
            new("STR_UDF", "STR_UDF.sql", SourceLanguage.Transact),
            new("TIMESTAMP_ADD_UDF", "TIMESTAMP_ADD_UDF.sql"),
            new("DAY_OF_WEEK_LONG_UDF", "TIMESTAMP_CONVERTER_UDF.sql"),
            new("MONTH_NAME_LONG_UDF", "TIMESTAMP_CONVERTER_UDF.sql"),
            new("DATE_LONG_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql"),
            new("INSERT_CURRENCY_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql"),
            new("WRAP_NEGATIVE_WITH_ANGLE_BRACKETS_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql"),
            new("TRANSLATE_CHK_UDF", "TRANSLATE_CHK_UDF.sql"),
            new("TD_WEEK_OF_YEAR_UDF", "TD_WEEK_OF_YEAR_UDF.sql"),
            new("TD_DAY_OF_WEEK_COMPATIBLE_UDF", "TD_WEEK_OF_YEAR_UDF.sql"),
            new("TD_WEEK_OF_YEAR_COMPATIBLE_UDF", "TD_WEEK_OF_YEAR_UDF.sql"),
            new("WEEKNUMBER_OF_MONTH_UDF", "WEEKNUMBER_OF_MONTH_UDF.sql"),
            new("WEEK_NUMBER_OF_QUARTER_UDF", "WEEK_NUMBER_OF_QUARTER_UDF.sql"),
            new("WEEK_NUMBER_OF_QUARTER_ISO_UDF", "WEEK_NUMBER_OF_QUARTER_UDF.sql"),
            new("WEEK_NUMBER_OF_QUARTER_COMPATIBLE_UDF", "WEEK_NUMBER_OF_QUARTER_UDF.sql"),
            new("FIRST_DAY_JANUARY_OF_ISO_UDF", "TD_YEAR_BEGIN_UDF.sql"),
            new("YEAR_BEGIN_ISO_UDF", "TD_YEAR_BEGIN_UDF.sql"),
            new("TD_YEAR_BEGIN_UDF", "TD_YEAR_BEGIN_UDF.sql"),
            new("LAST_DAY_DECEMBER_OF_ISO_UDF", "TD_YEAR_END_UDF.sql"),
            new("YEAR_END_ISO_UDF", "TD_YEAR_END_UDF.sql"),
            new("TD_YEAR_END_UDF", "TD_YEAR_END_UDF.sql"),
            new("JAROWINKLER_UDF", "STRING_SIMILARITY_UDF.sql"),
            new("TD_WEEK_END_UDF", "TD_WEEK_END_UDF.sql"),
            new("TD_WEEK_BEGIN_UDF", "TD_WEEK_BEGIN_UDF.sql"),
        };
    }
}
