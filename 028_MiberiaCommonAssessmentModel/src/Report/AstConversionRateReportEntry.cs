/*
 * Holds one row of the AST conversion rate report for a single node type. Each of four outcomes
 * (success, partial, not supported, failed) has an occurrence count and a character count, and a
 * second, accumulated set repeats the same pairs with nullable character counts. The counts are
 * settable so that the report can keep adding into one instance as more records for the same node
 * type arrive. Each table converter chooses which of the two sets it writes.
 */
namespace Miberia.Common.AssessmentModel.Report
{
    public class AstConversionRateReportEntry
    {
        /// <summary>
        /// Every count is optional and starts at zero, except the four accumulated character
        /// counts, which start as null; callers pass by name only the outcome they have.
        /// </summary>
        public AstConversionRateReportEntry(string nodeType, int success_Occurrences = 0, int success_CharCount = 0, int partial_Occurrences = 0, int partial_CharCount = 0, int notSupported_Occurrences = 0, int notSupported_CharCount = 0, int failed_Occurrences = 0, int failed_CharCount = 0, int accumulated_success_Occurrences = 0, int? accumulated_success_CharCount = null, int accumulated_partial_Occurrences = 0, int? accumulated_partial_CharCount = null, int accumulated_notSupported_Occurrences = 0, int? accumulated_notSupported_CharCount = null, int accumulated_failed_Occurrences = 0, int? accumulated_failed_CharCount = null)
        {
            NodeType = nodeType;
            Success_Occurrences = success_Occurrences;
            Success_CharCount = success_CharCount;
            Partial_Occurrences = partial_Occurrences;
            Partial_CharCount = partial_CharCount;
            NotSupported_Occurrences = notSupported_Occurrences;
            NotSupported_CharCount = notSupported_CharCount;
            Failed_Occurrences = failed_Occurrences;
            Failed_CharCount = failed_CharCount;
            AccumulatedSuccess_Occurrences = accumulated_success_Occurrences;
            AccumulatedSuccess_CharCount = accumulated_success_CharCount;
            AccumulatedPartial_Occurrences = accumulated_partial_Occurrences;
            AccumulatedPartial_CharCount = accumulated_partial_CharCount;
            AccumulatedNotSupported_Occurrences = accumulated_notSupported_Occurrences;
            AccumulatedNotSupported_CharCount = accumulated_notSupported_CharCount;
            AccumulatedFailed_Occurrences = accumulated_failed_Occurrences;
            AccumulatedFailed_CharCount = accumulated_failed_CharCount;
        }

        /// <summary>
        /// Fixed at construction, since it is the key under which the report merges rows.
        /// </summary>
        public string? NodeType { get; }
        public int Success_Occurrences { get; set; }
        public int Success_CharCount { get; set; }
        public int Partial_Occurrences { get; set; }
        public int Partial_CharCount { get; set; }
        public int NotSupported_Occurrences { get; set; }
        public int NotSupported_CharCount { get; set; }
        public int Failed_Occurrences { get; set; }
        public int Failed_CharCount { get; set; }
        public int AccumulatedSuccess_Occurrences { get; set; }
        /// <summary>
        /// Null means no accumulated character count has been supplied yet, which differs from a
        /// supplied total of zero.
        /// </summary>
        public int? AccumulatedSuccess_CharCount { get; set; }
        public int AccumulatedPartial_Occurrences { get; set; }
        public int? AccumulatedPartial_CharCount { get; set; }
        public int AccumulatedNotSupported_Occurrences { get; set; }
        public int? AccumulatedNotSupported_CharCount { get; set; }
        public int AccumulatedFailed_Occurrences { get; set; }
        public int? AccumulatedFailed_CharCount { get; set; }        
    }
}
