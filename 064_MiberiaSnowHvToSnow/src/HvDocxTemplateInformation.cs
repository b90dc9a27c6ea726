/*
 * Points the Hive report at the HiveTemplate.docx template and gives the index of each table the
 * report fills. The unassessed-file-details index is -1, while the others run from 3 to 12.
 * FileName is virtual so a subclass can swap the template.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.HvToSnow
{
    [Export(typeof(HvDocxTemplateInformation))]
    public class HvDocxTemplateInformation : IDocxTemplateInformation
    {
        /// <inheritdoc/>
        public virtual string FileName => "HiveTemplate.docx";

        /// <inheritdoc/>
        public int UnAssessedFileDetailsTableIndex => -1;

        /// <inheritdoc/>
        public int TopLevelCodeUnitsTableIndex => 3;

        /// <inheritdoc/>
        public int ActionRequiredTableIndex => 5;

        /// <inheritdoc/>
        public int ParsingIssuesTableIndex => 8;

        /// <inheritdoc/>
        public int OtherIssuesTableIndex => 10;

        /// <inheritdoc/>
        public int PerformanceReviewsTableIndex => 12;
    }
}
