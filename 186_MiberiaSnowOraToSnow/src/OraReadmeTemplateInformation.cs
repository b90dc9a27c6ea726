/*
 * Names the Oracle readme Markdown template and gives fixed zero-based positions, 0 to 5, for its
 * six report tables: inventory, critical statements, conversion rates, estimate, database links
 * and manual conversion.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.OraToSnow
{
    public class OraReadmeTemplateInformation : IReadmeTemplateInformation
    {
        public string TemplateName => "OraReadmeTemplate.md";
        public int SourceObjectsInventoryTableIndex => 0;
        public int CriticalStatementsForReviewingTableIndex => 1; 
        public int ConversionRatesSummaryTableIndex => 2;
        public int AutomaticConversionEstimateTableIndex => 3;
        public int DatabaseLinksTableIndex => 4;
        public int ManualConversionTableIndex => 5;
    }
}
