/*
 * Supplies, through a MEF export keyed to this concrete type, a Word template file name and fixed
 * table positions within that template.
 */
namespace Miberia.Snow.TSqlToSnow;

using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

[Export(typeof(TSqlDocxTemplateInformation))]
public class TSqlDocxTemplateInformation : IDocxTemplateInformation
{

    /// <summary>
    /// Only the file name is virtual, so a subclass can swap templates but inherits these table
    /// indexes unchanged.
    /// </summary>
    public virtual string FileName => "SQLServerTemplate.docx";
    public int UnAssessedFileDetailsTableIndex => 7;
    public int UnAssessedWrappedObjectsTableIndex => -1;
    public int TopLevelCodeUnitsTableIndex => 9;
    public int ActionRequiredTableIndex => 11;
    public int ParsingIssuesTableIndex => 14;
    public int OtherIssuesTableIndex => 16;
    public int PerformanceReviewsTableIndex => 18;
}
