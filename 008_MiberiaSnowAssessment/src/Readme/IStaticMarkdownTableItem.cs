// Part of the Readme namespace written from its callers (see TotalValueInformation.cs).
using Markdig.Extensions.Tables;

namespace Miberia.Snow.Assessment.Readme;

/// <summary>
/// An item whose row is already in the README template: it fills the cells of that row instead of
/// adding one (AssessmentReadmeReportWriter.FillTable).
/// </summary>
public interface IStaticMarkdownTableItem : IMarkdownTableItem
{
    void UpdateStaticTableRow(Table table);
}
