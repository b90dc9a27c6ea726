namespace Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;

/// <summary>
/// Collects ETL replatform issue report items.
/// </summary>
public interface IEtlReplatformIssueCalculator
{
    /// <summary>
    /// Issues are collected apart from the replatform items themselves.
    /// </summary>
    void Add(EtlReplatformIssuesReportItem item);

    int Count { get; }
}
