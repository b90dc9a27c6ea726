/*
 * Names the ReadmeTemplate.md markdown template and gives the positions 0 to 4 of its five tables,
 * running from the source objects inventory to manual conversion.
 */
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment.AssessmentMode.MarkdownSerialization
{
    public class AnsiReadmeTemplateInformation : IReadmeTemplateInformation
    {
        public string TemplateName => "ReadmeTemplate.md";
        public int SourceObjectsInventoryTableIndex => 0;
        public int CriticalStatementsForReviewingTableIndex => 1;
        public int ConversionRatesSummaryTableIndex => 2;
        public int AutomaticConversionEstimateTableIndex => 3;
        public int ManualConversionTableIndex => 4;
    }
}
