/*
 * Gives the PostgreSQL report template file name and its fixed table indexes. Only FileName is
 * virtual, so a derived type can use another template but keeps these indexes.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export(typeof(PgDocxTemplateInformation))]
public class PgDocxTemplateInformation : IDocxTemplateInformation
{
    public virtual string FileName => "PostgreSQLTemplate.docx";
    public int UnAssessedFileDetailsTableIndex => -1;
    public int TopLevelCodeUnitsTableIndex => 3;
    public int ActionRequiredTableIndex => 5;
    public int ParsingIssuesTableIndex => 8;
    public int OtherIssuesTableIndex => 10;
    public int PerformanceReviewsTableIndex => 12;
}
