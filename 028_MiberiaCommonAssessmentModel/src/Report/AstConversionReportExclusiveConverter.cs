/*
 * Converts report rows to and from nine CSV cells holding the node type and the four per-outcome
 * occurrence and character count pairs, with no accumulated columns.
 */
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Report
{
    internal class AstConversionReportExclusiveConverter : ITableRecordConverter<AstConversionRateReportEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string?[] ColumnNames { get; set; } = new string?[] {
            "NodeType",
            "Success_Ocurrences",
            "Success_CharCount",
            "Partial_Ocurrences",
            "Partial_CharCount",
            "NotSupported_Ocurrences",
            "NotSupported_CharCount",
            "Failed_Ocurrences",
            "Failed_CharCount"
        };

        public string?[]? ObjectToStringArray(AstConversionRateReportEntry obj)
        {
            // Every cell except the node type comes from a non-nullable integer, so none of them
            // is empty.
            return new string?[] { obj.NodeType, obj.Success_Occurrences.ToString(), obj.Success_CharCount.ToString(),
                obj.Partial_Occurrences.ToString(), obj.Partial_CharCount.ToString(), obj.NotSupported_Occurrences.ToString(), obj.NotSupported_CharCount.ToString(),
                obj.Failed_Occurrences.ToString(), obj.Failed_CharCount.ToString() };
        }
        public AstConversionRateReportEntry? StringArrayToObject(string?[] value)
        {
            // Reading uses positional constructor arguments, so the accumulated occurrences come
            // back as zero and the accumulated character counts as null; each numeric cell must
            // parse with int.Parse.
            return new AstConversionRateReportEntry(value[0], int.Parse(value[1]), int.Parse(value[2]), int.Parse(value[3]), int.Parse(value[4]),
                                                    int.Parse(value[5]), int.Parse(value[6]), int.Parse(value[7]), int.Parse(value[8]));
        }
    }
}
