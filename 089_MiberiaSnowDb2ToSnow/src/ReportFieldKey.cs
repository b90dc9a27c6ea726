/*
 * Holds report field key strings, each equal to its constant's name, for totals of lines of code,
 * occurrences and parsing errors for indexes and tablespaces.
 */
namespace Miberia.Snow.Db2ToSnow
{
    public static class ReportFieldKey
    {
        public const string SqlIndexTotalLinesOfCode = "SqlIndexTotalLinesOfCode";
        public const string SqlIndexTotalOccurrences = "SqlIndexTotalOccurrences";
        public const string SqlIndexTotalParsingErrors = "SqlIndexTotalParsingErrors";
        public const string SqlTablespaceTotalLinesOfCode = "SqlTablespaceTotalLinesOfCode";
        public const string SqlTablespaceTotalOccurrences = "SqlTablespaceTotalOccurrences";
        public const string SqlTablespaceTotalParsingErrors = "SqlTablespaceTotalParsingErrors";
    }
}
