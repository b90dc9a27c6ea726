/*
 * String constants used as keys. DocxCode gives several analyze-table measures short placeholder
 * tokens. ReportFieldKey names those measures and others with strings equal to their own
 * identifiers.
 */
namespace Miberia.Snow.SparkToSnow
{
    /// <summary>
    /// Five tokens, each starting with '@'. ReportFieldKey has a constant with the same name for
    /// each of these five, plus five more.
    /// </summary>
    public static class DocxCode
    {
        public const string AnalyzeTableObjectConversionRate = "@At01";
        public const string AnalyzeTableLoCConversionRate = "@At02";
        public const string AnalyzeTableTotalLinesOfCode = "@At03";
        public const string AnalyzeTableFullyConvertedOccurrences = "@At04";
        public const string AnalyzeTableTotalParsingErrors = "@At05";
    }

    /// <summary>
    /// Each value equals its constant's name, so renaming a constant without changing its string
    /// breaks that match.
    /// </summary>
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
