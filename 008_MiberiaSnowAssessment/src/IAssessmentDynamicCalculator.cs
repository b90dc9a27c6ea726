/*
 * Contract for calculators that yield the rows of one report kind; the exceptions and type-mapping
 * calculators are exported under it.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IAssessmentDynamicCalculator : IAssessmentComponent
{
    ReportKind Kind { get; }
    IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model);
}
