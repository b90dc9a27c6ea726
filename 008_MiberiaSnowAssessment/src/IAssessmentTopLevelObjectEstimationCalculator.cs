/*
 * Builds the top-level object estimation report items for a given assessment model.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IAssessmentTopLevelObjectEstimationCalculator
{
    IEnumerable<TopLevelObjectEstimationReportItem> CreateTopLevelObjectEstimationItem(IAssessmentModeModel model);
}
