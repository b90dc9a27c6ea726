/*
 * String codes for Analyze table figures used with the Docx template, numbered 01 to 05 in the
 * order declared.
 */
namespace Miberia.Snow.DbxToSnow
{
    public static class DocxCode
    {
        public const string AnalyzeTableObjectConversionRate = "@At01";
        public const string AnalyzeTableLoCConversionRate = "@At02";
        public const string AnalyzeTableTotalLinesOfCode = "@At03";
        public const string AnalyzeTableFullyConvertedOccurrences = "@At04";
        public const string AnalyzeTableTotalParsingErrors = "@At05";
    }
}
