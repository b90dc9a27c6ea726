/*
 * Fetches typed rows for a report kind from the assessment model using the Try pattern. T must be
 * a class that implements IReportField.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface IAssessmentDynamicWriterModel : IAssessmentComponent
{
    bool TryGetFields<T>(ReportKind reportKind, IAssessmentModeModel model, out IEnumerable<T> fields) where T : class, IReportField;
}
