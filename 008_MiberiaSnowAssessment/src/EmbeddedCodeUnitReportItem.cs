/*
 * Top-level code unit report row, extended with the parent's category and ID as columns 27 and 28.
 */
namespace Miberia.Snow.Assessment;

public class EmbeddedCodeUnitReportItem : TopLevelCodeUnitReportItem
{
    [ReportColumn(index: 27)]
    public string ParentCategory { get; set; } = string.Empty;

    [ReportColumn(index: 28)]
    public string ParentID { get; set; } = string.Empty;
}
