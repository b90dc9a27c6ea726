/*
 * Produces the rows of the issues report by casting each issue held by the EWI processor to
 * ReportIssueItem. The rows are produced lazily, so the processor's issues are read only when the
 * rows are enumerated.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

[Export(typeof(IAssessmentDynamicCalculator))]
public class ReportIssueCalculator : AssessmentDynamicCalculator
{
    /// <summary>
    /// Gets the <see cref="ReportKind"/> based on extend of <see cref="AssessmentCalculator"/>.
    /// </summary>
    public override ReportKind Kind => ReportKind.Issues;

    private readonly IEwiProcessor ewiProcessor;

    /// <summary>
    /// Returns true, which turns off the base class's field generation for this calculator; its
    /// rows come from EnumerateRows.
    /// </summary>
    protected override bool DisableFieldGeneration => true;

    [ImportingConstructor]
    public ReportIssueCalculator(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    /// <inheritdoc />
    public override System.Collections.Generic.IEnumerable<IReportField> EnumerateRows(Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentModeModel model)
        => ewiProcessor.Issues.Select(ewi => (ReportIssueItem)ewi);
}
