namespace Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

using System.Collections.Generic;

/// <summary>
/// Collects ETL and BI repointing report items.
/// </summary>
public interface IEtlAndBiRepointingCalculator
{
    /// <summary>
    /// Count counts items, while FileCount counts files, so one file can hold several items.
    /// </summary>
    int Count { get; }

    int FileCount { get; }

    IEnumerable<EtlAndBiRepointingReportItem> Items { get; }

    /// <summary>
    /// Adds one item to the collected set.
    /// </summary>
    void Add(EtlAndBiRepointingReportItem item);
}
