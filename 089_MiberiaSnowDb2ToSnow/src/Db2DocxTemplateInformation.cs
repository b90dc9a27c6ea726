/*
 * Names the DB2 Word template for the assessment report and gives the index of each of its tables;
 * only the unassessed file details index is negative (-1).
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
   [Export(typeof(Db2DocxTemplateInformation))]
   public class Db2DocxTemplateInformation : IDocxTemplateInformation
   {
      public string FileName => "IBM-DB2Template.docx";
      public int UnAssessedFileDetailsTableIndex => -1;
      public int TopLevelCodeUnitsTableIndex => 3;
      public int ActionRequiredTableIndex => 5;
      public int ParsingIssuesTableIndex => 8;
      public int OtherIssuesTableIndex => 10;
      public int PerformanceReviewsTableIndex => 12;
   }
}
