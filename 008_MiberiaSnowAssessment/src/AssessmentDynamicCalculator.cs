namespace Miberia.Snow.Assessment;

using System.Collections.Generic;
using global::Miberia.Assessment.AssessmentMode.Interfaces;

/// <summary>
/// The tool report calculator.
/// </summary>
public abstract class AssessmentDynamicCalculator : AssessmentCalculator, IAssessmentDynamicCalculator
{
    /// <inheritdoc cref="IAssessmentDynamicCalculator.Kind"/>
    public abstract ReportKind Kind { get; }

    /// <inheritdoc cref="IAssessmentDynamicCalculator.EnumerateRows"/>
    public abstract IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model);
}
