/*
 * Points the Druid assessment report at DruidTemplate.docx and gives the index of each report
 * table inside that template.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export(typeof(DrDocxTemplateInformation))]
    public class DrDocxTemplateInformation : IDocxTemplateInformation
    {
        public string FileName => "DruidTemplate.docx";
        /// <summary>
        /// Unlike the other indexes this one is negative, so it cannot be a table position in the
        /// document.
        /// </summary>
        public int UnAssessedFileDetailsTableIndex => -1;
        public int TopLevelCodeUnitsTableIndex => 2;

        public int ActionRequiredTableIndex => 4;

        public int ParsingIssuesTableIndex => 7;

        public int OtherIssuesTableIndex => 9;

        public int PerformanceReviewsTableIndex => 11;
    }
}
