/*
 * Converts report rows to and from seventeen CSV cells. These are the node type, the four
 * per-outcome occurrence and character count pairs, and the four accumulated pairs. It is the
 * converter the AST conversion report uses when none is given.
 */
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Report
{
    internal class AstConversionReportBothConverter : ITableRecordConverter<AstConversionRateReportEntry>
    {
        public bool UseHeader { get; set; } = true;

        /// <summary>
        /// Column order is fixed: ObjectToStringArray writes and StringArrayToObject reads cells at
        /// these same positions, so a change here needs the same change in both.
        /// </summary>
        public string?[] ColumnNames { get; set; } = new string?[] {
            "NodeType",
            "Success_Ocurrences",
            "Success_CharCount",
            "Partial_Ocurrences",
            "Partial_CharCount",
            "NotSupported_Ocurrences",
            "NotSupported_CharCount",
            "Failed_Ocurrences",
            "Failed_CharCount",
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
            // Per-outcome counts are plain integers and always produce digits; the accumulated
            // character counts are nullable and produce an empty cell when null.
            return new string?[] { obj.NodeType, obj.Success_Occurrences.ToString(), obj.Success_CharCount.ToString(),
                obj.Partial_Occurrences.ToString(), obj.Partial_CharCount.ToString(), obj.NotSupported_Occurrences.ToString(), obj.NotSupported_CharCount.ToString(),
                obj.Failed_Occurrences.ToString(), obj.Failed_CharCount.ToString(), obj.AccumulatedSuccess_Occurrences.ToString(), obj.AccumulatedSuccess_CharCount.ToString(),
                obj.AccumulatedPartial_Occurrences.ToString(), obj.AccumulatedPartial_CharCount.ToString(), obj.AccumulatedNotSupported_Occurrences.ToString(), obj.AccumulatedNotSupported_CharCount.ToString(),
                obj.AccumulatedFailed_Occurrences.ToString(), obj.AccumulatedFailed_CharCount.ToString() };
        }
        /// <summary>
        /// Reading back needs all seventeen cells; an empty accumulated char count cell, written
        /// for a null count, is read back as null.
        /// </summary>
        public AstConversionRateReportEntry? StringArrayToObject(string?[] value)
        {
            // Arguments are positional and follow the constructor's parameter order, which matches
            // the column order. The eight per-outcome cells and the four accumulated occurrence
            // cells go through int.Parse, which throws on empty or non-numeric text.
            return new AstConversionRateReportEntry(value[0], int.Parse(value[1]), int.Parse(value[2]), int.Parse(value[3]), int.Parse(value[4]),
                                                    int.Parse(value[5]), int.Parse(value[6]), int.Parse(value[7]), int.Parse(value[8]), int.Parse(value[9]), ParseCount(value[10]),
                                                    int.Parse(value[11]), ParseCount(value[12]), int.Parse(value[13]), ParseCount(value[14]) ,int.Parse(value[15]), ParseCount(value[16]));
        }

        /// <summary>
        /// Null or empty becomes null; other text must parse as an integer.
        /// </summary>
        private static int? ParseCount(string? cell)
        {
            return string.IsNullOrEmpty(cell) ? null : int.Parse(cell);
        }
    }
}
