/*
 * Collects the status of one Power BI query while the model is processed and turns it into an
 * assessment report item. A new builder starts Unmodified with empty strings. Build always reports
 * the technology "Power BI" and uses "Query" for both type and subtype.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Miberia.Snow.PowerBIRepointing;

public class PowerBiReportEntryBuilder
{
    private const string PowerBiTechnology = "Power BI";
    private const string QueryType = "Query";

    internal string CurrentFileName { get; set; }
    internal string CurrentQueryName { get; set; }
    internal bool ContainsSql { get; set; }
    internal string PendingWorkDescription { get; set; }
    internal EtlAndBiRepointStatus Status { get; set; }

    public PowerBiReportEntryBuilder()
    {
        ContainsSql = false;
        CurrentFileName = string.Empty;
        PendingWorkDescription = string.Empty;
        CurrentQueryName = string.Empty;
        Status = EtlAndBiRepointStatus.Unmodified;
    }

    /// <summary>
    /// PendingWork is derived from the text: it is true whenever PendingWorkDescription holds
    /// anything other than whitespace.
    /// </summary>
    public EtlAndBiRepointingReportItem Build() => new()
    {
        Technology = PowerBiTechnology,
        Type = QueryType,
        Subtype = QueryType,
        ContainsSql = ContainsSql,
        FileName = CurrentFileName,
        PendingWork = !string.IsNullOrWhiteSpace(PendingWorkDescription),
        FullName = CurrentQueryName,
        PendingWorkDescription = PendingWorkDescription,
        Status = Status
    };
}
