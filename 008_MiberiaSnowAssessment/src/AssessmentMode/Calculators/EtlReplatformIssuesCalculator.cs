/*
 * Gathers ETL replatform issue items from any thread into a ConcurrentBag and returns them
 * unchanged as the rows of the EtlReplatformIssuesReport.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;

namespace Miberia.Snow.Assessment.AssessmentMode.Calculators;

[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IAssessmentDynamicCalculator))]
[Export(typeof(IEtlReplatformIssueCalculator))]
public class EtlReplatformIssuesCalculator : AssessmentDynamicCalculator, IEtlReplatformIssueCalculator
{
    private readonly ConcurrentBag<EtlReplatformIssuesReportItem> items = new();

    public EtlReplatformIssuesCalculator() { }

    public override ReportKind Kind => ReportKind.EtlReplatformIssuesReport;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        return items;
    }

    public int Count => items.Count;

    /// <summary>
    /// This is an explicit interface implementation, so callers must hold the calculator as
    /// IEtlReplatformIssueCalculator to add items.
    /// </summary>
    void IEtlReplatformIssueCalculator.Add(EtlReplatformIssuesReportItem item)
    {
        items.Add(item);
    }
}
