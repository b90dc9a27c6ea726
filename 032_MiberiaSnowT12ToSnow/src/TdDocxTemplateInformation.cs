/*
 * Supplies the Word template file name for Teradata assessment reports and, through
 * IDocxTemplateInformation, a fixed index for each report table in that template.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(TdDocxTemplateInformation))]
    public class TdDocxTemplateInformation : IDocxTemplateInformation
    {
        public string FileName => "TeradataTemplate.docx";

        public int UnAssessedFileDetailsTableIndex => 8;

        /// <summary>
        /// Unlike the other table indexes, this one is negative.
        /// </summary>
        public int UnAssessedWrappedObjectsTableIndex => -1;

        public int TopLevelCodeUnitsTableIndex => 11;

        public int ActionRequiredTableIndex => 13;

        public int ParsingIssuesTableIndex => 16;

        public int OtherIssuesTableIndex => 18;

        public int PerformanceReviewsTableIndex => 20;
    }
}
