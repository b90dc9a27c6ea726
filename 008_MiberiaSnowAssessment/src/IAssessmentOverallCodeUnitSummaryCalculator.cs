/*
 * Extends the summary calculator with top-level code-unit rows. The rows are exposed both as a
 * property and through a method that takes the assessment model.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Utils;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface IAssessmentOverallCodeUnitSummaryCalculator : IAssessmentCalculator, IAssessmentComponent
{
    IEnumerable<TopLevelCodeUnitRow> CodeUnitSummaries { get; }

    IEnumerable<TopLevelCodeUnitRow> GetCodeUnitSummaries(IAssessmentModeModel model);
}
