using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>
/// Contract for the Informatica workflow assessment.
/// </summary>
public interface IInformaticaAssessmentService
{
    /// <summary>
    /// Generates (or reuses) the Informatica assessment for a project folder.
    /// </summary>
    Result<string> Generate(string projectRoot);

    /// <summary>
    /// Generates the Informatica assessment from the given code units.
    /// </summary>
    Result<string> Generate(string projectRoot, IReadOnlyList<CodeUnit> units, string reviewMode);

    /// <summary>
    /// Loads the stored Informatica assessment.
    /// </summary>
    Result<InformaticaAssessmentResult> Load(string projectRoot);

    /// <summary>
    /// Returns the first workflow that is still pending review.
    /// </summary>
    Result<InformaticaWorkflow> GetFirstPending(string projectRoot);

    /// <summary>
    /// Scans a single workflow.
    /// </summary>
    Result<string> ScanWorkflow(string projectRoot, string workflowPath);

    /// <summary>
    /// Updates the stored analysis of a workflow.
    /// </summary>
    Result<string> UpdateWorkflowAnalysis(string projectRoot, InformaticaUpdateRequest request);

    /// <summary>
    /// Sets the AI summary from an HTML file.
    /// </summary>
    Result<string> SetAiSummary(string projectRoot, string htmlPath);

    /// <summary>
    /// Produces a summary of the assessment.
    /// </summary>
    Result<string> Summary(string projectRoot);

    /// <summary>
    /// Computes assessment statistics.
    /// </summary>
    Result<InformaticaStats> Stats(string projectRoot);
}
