/*
 * Converts report rows to and from CSV cells that carry only the node type and the accumulated
 * counts, leaving the per-outcome columns out of the file.
 */
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Report
{
    internal class AstConversionReportAccumulatedConverter : ITableRecordConverter<AstConversionRateReportEntry>
    {
        public bool UseHeader { get; set; } = true;

        /// <summary>
        /// Header order must match the cell order of ObjectToStringArray and the indexes read in
        /// StringArrayToObject; this header text is what appears in the file.
        /// </summary>
        public string?[] ColumnNames { get; set; } = new string?[] {
            "NodeType",
            "Accumulated_Success_Ocurrences",
            "Accumulated_Success_CharCount",
            "Accumulated_Partial_Ocurrences",
            "Accumulated_Partial_CharCount",
            "Accumulated_NotSupported_Ocurrences",
            "Accumulated_NotSupported_CharCount",
            "Accumulated_Failed_Ocurrences",
            "Accumulated_Failed_CharCount",
        };

        public string?[]? ObjectToStringArray(AstConversionRateReportEntry obj)
        {
            // Nine cells in header order; the row's per-outcome counts are not written, so they
            // cannot be recovered on reading.
            return new string?[] { obj.NodeType, obj.AccumulatedSuccess_Occurrences.ToString(), obj.AccumulatedSuccess_CharCount.ToString(), obj.AccumulatedPartial_Occurrences.ToString(), obj.AccumulatedPartial_CharCount.ToString(), obj.AccumulatedNotSupported_Occurrences.ToString(), obj.AccumulatedNotSupported_CharCount.ToString(), obj.AccumulatedFailed_Occurrences.ToString(), obj.AccumulatedFailed_CharCount.ToString() };
        }
        /// <summary>
        /// An empty char count cell, written for a null count, is read back as null.
        /// </summary>
        public AstConversionRateReportEntry? StringArrayToObject(string?[] value)
        {
            // Rows read back get zero for every per-outcome count; an occurrence cell that is
            // empty or not a whole number makes int.Parse throw.
            return new AstConversionRateReportEntry(value[0], accumulated_success_Occurrences: int.Parse(value[1]), accumulated_success_CharCount: ParseNullableInt(value[2]),
                                                    accumulated_partial_Occurrences: int.Parse(value[3]), accumulated_partial_CharCount: ParseNullableInt(value[4]), accumulated_notSupported_Occurrences: int.Parse(value[5]),
                                                    accumulated_notSupported_CharCount: ParseNullableInt(value[6]), accumulated_failed_Occurrences: int.Parse(value[7]), accumulated_failed_CharCount: ParseNullableInt(value[8]));
        }

        /// <summary>
        /// Null or empty text means no value; anything else must parse as an integer.
        /// </summary>
        private static int? ParseNullableInt(string? s)
        {
            return string.IsNullOrEmpty(s) ? null : int.Parse(s);
        }
    }
}
