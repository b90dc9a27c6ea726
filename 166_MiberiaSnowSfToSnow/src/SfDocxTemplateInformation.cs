/*
 * Names the Word template used for the Snowflake report and gives the position of each report
 * table inside it.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export(typeof(SfDocxTemplateInformation))]
    public class SfDocxTemplateInformation : IDocxTemplateInformation
    {

        public string FileName => "SnowflakeTemplate.docx";
        /// <summary>
        /// Unlike the other indexes, which run from 3 to 12, this one is negative.
        /// </summary>
        public int UnAssessedFileDetailsTableIndex => -1;
        public int TopLevelCodeUnitsTableIndex => 3;
        public int ActionRequiredTableIndex => 5;
        public int ParsingIssuesTableIndex => 8;
        public int OtherIssuesTableIndex => 10;
        public int PerformanceReviewsTableIndex => 12;
    }
}
