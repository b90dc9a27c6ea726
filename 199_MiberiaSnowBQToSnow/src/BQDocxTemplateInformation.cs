/*
 * Tells the report writer which Word template to use for BigQuery and at which table index each
 * report section sits in it.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.BQToSnow;

[Export(typeof(BQDocxTemplateInformation))]
public class BQDocxTemplateInformation : IDocxTemplateInformation
{
    /// <summary>
    /// nameof yields the member name, so this gives "BigQueryTemplate.docx".
    /// </summary>
    public string FileName => $"{nameof(Constants.LanguageName.BigQuery)}Template.docx";


    /* Set to -1 when table does not exist */

    public int UnAssessedFileDetailsTableIndex => -1;

    public int UnAssessedWrappedObjectsTableIndex => -1;

    public int TopLevelCodeUnitsTableIndex => 2;

    public int ActionRequiredTableIndex => 5;

    public int ParsingIssuesTableIndex => 8;

    public int OtherIssuesTableIndex => 10;

    public int PerformanceReviewsTableIndex => 12;
}
