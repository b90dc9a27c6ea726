using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Table indexes below are fixed positions in OracleTemplate.docx, so they have to move
    /// whenever that template's tables are reordered.
    /// </summary>
    [Export(typeof(OraDocxTemplateInformation))]
    public class OraDocxTemplateInformation : IDocxTemplateInformation
    {
        public string FileName => "OracleTemplate.docx";

        /// <summary>
        /// Index of unassessed scope table in index
        /// </summary>
        public int UnAssessedFileDetailsTableIndex => 8;

        /// <summary>
        /// Index of top level objects table in index
        /// </summary>
        public int TopLevelCodeUnitsTableIndex => 12;

        /// <summary>
        /// Index of action required table in index
        /// </summary>
        public int ActionRequiredTableIndex => 15;

        /// <summary>
        /// Index of parsing issues in index
        /// </summary>
        public int ParsingIssuesTableIndex => 18;

        /// <summary>
        /// Index of other issues table in index
        /// </summary>
        public int OtherIssuesTableIndex => 20;

        /// <summary>
        /// Index of performance reviews table in index
        /// </summary>
        public int PerformanceReviewsTableIndex => 22;
    }
}
