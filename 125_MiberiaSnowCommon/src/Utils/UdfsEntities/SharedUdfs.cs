/*
 * Registers a language-neutral set of helper routines as a MEF-exported LanguageUdf, tagging every
 * entry SourceLanguage.NONE and marking each for creation. Oracle dependency sets name two of
 * these: DATE_TO_JULIAN_DAYS_UDF, needed by TO_CHAR_UDF, and VARCHAR_TO_TIMESTAMP_UDF, needed by
 * the Oracle DATEADD_UDF. Renaming either here breaks those references.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities
{
    using System.ComponentModel.Composition;
    [Export(typeof(LanguageUdf))]
    public class SharedUdfs : LanguageUdf
    {
        public override string Language { get; }
        public override List<UdfHelper> Helpers { get; }
        public SharedUdfs()
        {
            // Language is a getter-only auto-property here, so it is assigned once in the
            // constructor instead of returned by an expression body, and it holds string.Empty
            // rather than a product name.
            Language = string.Empty;
            // Scripts are heavily shared. TO_INTERVAL_UDF, DATEADD_UDF and
            // VARCHAR_TO_TIMESTAMP_UDF all point at DATEADD_INTERVAL_UDF.sql, and thirteen
            // routines from CENTURY_UDF to YEAR_WITH_COMMA_UDF point at
            // TO_CHAR_FORMAT_ELEMENTS_UDF.sql. None of the 19 entries declares UdfDependencies.
            Helpers =
            [
                new UdfHelper ( "DATE_TO_JULIAN_DAYS_UDF", "DATE_TO_JULIAN_DAYS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "TO_INTERVAL_UDF", "DATEADD_INTERVAL_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "DATEADD_UDF", "DATEADD_INTERVAL_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "VARCHAR_TO_TIMESTAMP_UDF", "DATEADD_INTERVAL_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "TRUNC_UDF", "TRUNC_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "CENTURY_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "DAYNAME_LONG_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "DAYNAME_SHORT_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "DAY_OF_YEAR_ISO_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "FULL_MONTH_NAME_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "ISO_YEAR_PART_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "JULIAN_DAY_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "MONTH_SHORT_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "ROMAN_NUMERALS_MONTH_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "SECONDS_PAST_MIDNIGHT_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "WEEK_OF_MONTH_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "YEAR_PART_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "YEAR_WITH_COMMA_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.NONE, shouldCreateUdf: true ),
                new UdfHelper ( "LOG_INFO_UDP", "LOG_INFO_UDP.sql", SourceLanguage.NONE, shouldCreateUdf: true )
            ];
        }
    }
}
