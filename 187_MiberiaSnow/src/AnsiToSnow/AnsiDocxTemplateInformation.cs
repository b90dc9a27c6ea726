/*
 * Names the Ansi .docx template and gives the position of each report table in it. It is exported
 * under its own type so the Ansi configuration can import it.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.AnsiToSnow;

[Export(typeof(AnsiDocxTemplateInformation))]
public class AnsiDocxTemplateInformation : IDocxTemplateInformation
{
    public string FileName => "AnsiTemplate.docx";

    public int UnAssessedFileDetailsTableIndex => -1;

    public int TopLevelCodeUnitsTableIndex => 3;

    public int ActionRequiredTableIndex => 5;

    public int ParsingIssuesTableIndex => 8;

    public int OtherIssuesTableIndex => 10;

    public int PerformanceReviewsTableIndex => 12;
}
