/*
 * Derives the effort estimation formula items for the report from the assessment model.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface IEffortEstimationFormulaCalculator
{
    IEnumerable<EffortEstimationFormulaItem> GetEffortEstimationFormulaItems(IAssessmentModeModel model);
}
