using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Assessment;

/// <summary>
/// This calculator creates rows with items generated from full code units classified as Assessment
/// and errors generated from sql code units and from unprocessed code units like ddl statements located in the EwiProcessor
/// it's used to Export issues report.
/// </summary>
[Export(typeof(IAssessmentDynamicCalculator))]
public class IssueEstimationCalculator : AssessmentDynamicCalculator
{
    private readonly IEwiProcessor ewiProcessor;

    [ImportingConstructor]
    public IssueEstimationCalculator(
        IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    public override ReportKind Kind => ReportKind.IssuesEstimation;

    protected override bool DisableFieldGeneration => true;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        // Every EWI becomes its own row; the explicit conversion defines the row shape.
        return ewiProcessor.Issues.Select(ewi => (EstimationIssueItem)ewi);
    }
}
