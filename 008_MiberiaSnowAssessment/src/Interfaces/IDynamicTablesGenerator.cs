namespace Miberia.Snow.Assessment.Interfaces;

using Miberia.Assessment.AssessmentMode.Interfaces;
using Newtonsoft.Json.Linq;

/// <summary>
/// Fills the dynamic tables of the JSON report.
/// </summary>
public interface IDynamicTablesGenerator
{
    /// <summary>
    /// The report is passed by ref, so the implementation may replace the whole JObject and not
    /// just edit it.
    /// </summary>
    void FillDynamicTables(ref JObject jsonReport, IAssessmentSummary assessmentSummary);
}
