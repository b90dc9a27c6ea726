/*
 * Gives the fixed report template file name and the table positions inside it that the Vertica
 * assessment uses; it is exported as its own type so VtAssessmentConfig can import it.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow
{
    [Export(typeof(VtDocxTemplateInformation))]
    public class VtDocxTemplateInformation : IDocxTemplateInformation
    {
        public string FileName => "VerticaTemplate.docx";

        public int UnAssessedFileDetailsTableIndex => -1;

        public int TopLevelCodeUnitsTableIndex => 3;

        public int ActionRequiredTableIndex => 5;

        public int ParsingIssuesTableIndex => 8;

        public int OtherIssuesTableIndex => 10;

        public int PerformanceReviewsTableIndex => 12;
    }
}
