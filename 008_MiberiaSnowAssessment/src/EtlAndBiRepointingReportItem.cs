/*
 * Holds one row of the ETL and BI repointing report. Text columns start as "N/A" and the
 * description starts empty, so unset fields print a placeholder rather than null. The two flags
 * have no column of their own. ContainsSqlColumnValue and PendingWorkColumnValue turn them into
 * "Yes" or "No" at columns 5 and 7.
 */
using System.ComponentModel.Composition;
using CsvHelper.Configuration.Attributes;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Miberia.Snow.Assessment;

public class EtlAndBiRepointingReportItem : IReportField
{
    public EtlAndBiRepointingReportItem()
    {
        FileName = "N/A";
        FullName = "N/A";
        Subtype = "N/A";
        Type = "N/A";
        PendingWorkDescription = string.Empty;
        Technology = "N/A";
    }

    [ReportColumn(index: 0)]
    public string Technology { get; set; }

    [ReportColumn(index: 1)]
    public string Type { get; set; }

    [ReportColumn(index: 2)]
    public string Subtype { get; set; }

    [ReportColumn(index: 3)]
    public string FullName { get; set; }

    [ReportColumn(index: 4)]
    public string FileName { get; set; }

    [ReportColumn("ContainsSQL", index: 5)]
    public string ContainsSqlColumnValue => ToYesNo(ContainsSql);

    [ReportColumn(index: 6)]
    public EtlAndBiRepointStatus Status { get; set; }

    [ReportColumn("PendingWork", index: 7)]
    public string PendingWorkColumnValue => ToYesNo(PendingWork);

    [ReportColumn("Pending Work Description", index: 8)]
    public string PendingWorkDescription { get; set; }

    public bool ContainsSql { get; set; }
    public bool PendingWork { get; set; }

    /// <summary>
    /// Both flag columns use this, whatever the parameter name says: false gives "No" and true
    /// gives "Yes".
    /// </summary>
    static string ToYesNo(bool containsSql)
    {
        if (!containsSql) return "No";
        return "Yes";
    }
}
