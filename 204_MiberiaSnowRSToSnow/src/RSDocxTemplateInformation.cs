/*
 * Tells the assessment report which Word template to use for RedShift and where each of its report
 * tables sits inside that template, by index.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.RSToSnow
{
    [Export(typeof(RSDocxTemplateInformation))]
    public class RSDocxTemplateInformation : IDocxTemplateInformation
    {
        #region IDocxTemplateInformation Members
        public string FileName
        {
            get { return "RedShiftTemplate.docx"; }
        }

        /// <summary>
        /// Both unassessed-table properties return -1, while every other index here is
        /// non-negative.
        /// </summary>
        public int UnAssessedFileDetailsTableIndex
        {
            get { return -1; }
        }

        public int UnAssessedWrappedObjectsTableIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// These indexes are fixed positions of tables in RedShiftTemplate.docx, so they must be
        /// kept in step with that file if its tables are added or reordered.
        /// </summary>
        public int TopLevelCodeUnitsTableIndex
        {
            get { return 2; }
        }
        public int ActionRequiredTableIndex
        {
            get { return 4; }
        }
        public int ParsingIssuesTableIndex
        {
            get { return 7; }
        }
        public int OtherIssuesTableIndex
        {
            get { return 9; }
        }
        public int PerformanceReviewsTableIndex
        {
            get { return 11; }
        }

        #endregion
    }
}
