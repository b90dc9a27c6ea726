/*
 * Report field keys for the Analyze table, where each value spells its own member name. Five keys
 * match DocxCode entries by name: object conversion rate, LoC conversion rate, total lines of
 * code, fully converted occurrences and total parsing errors. The character conversion rate, total
 * characters, conversion error, total occurrence and warning keys have no DocxCode counterpart.
 */
namespace Miberia.Snow.DbxToSnow
{
    public static class ReportFieldKey
    {
        public const string AnalyzeTableCharacterConversionRate = "AnalyzeTableCharacterConversionRate";
        public const string AnalyzeTableFullyConvertedOccurrences = "AnalyzeTableFullyConvertedOccurrences";
        public const string AnalyzeTableLoCConversionRate = "AnalyzeTableLoCConversionRate";
        public const string AnalyzeTableObjectConversionRate = "AnalyzeTableObjectConversionRate";
        public const string AnalyzeTableTotalCharacters = "AnalyzeTableTotalCharacters";
        public const string AnalyzeTableTotalConversionErrors = "AnalyzeTableTotalConversionErrors";
        public const string AnalyzeTableTotalLinesOfCode = "AnalyzeTableTotalLinesOfCode";
        public const string AnalyzeTableTotalOccurrences = "AnalyzeTableTotalOccurrences";
        public const string AnalyzeTableTotalParsingErrors = "AnalyzeTableTotalParsingErrors";
        public const string AnalyzeTableTotalWarnings = "AnalyzeTableTotalWarnings";
    }
}
