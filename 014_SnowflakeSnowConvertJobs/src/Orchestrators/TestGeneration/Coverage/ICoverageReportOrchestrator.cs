using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Coverage;

/// <summary>
/// Orchestrates coverage report generation.
/// </summary>
public interface ICoverageReportOrchestrator
{
    /// <summary>
    /// Generates the coverage report for the project.
    /// </summary>
    /// <param name="projectRoot">Migration project root.</param>
    /// <param name="payload">Parsed coverage payload from the runner.</param>
    /// <param name="debug">Debug mode flag.</param>
    /// <param name="pinnedProcedureIds">Procedures the run names by id, measured even when out of scope.</param>
    Task<Result<CoverageOutcome>> GenerateAsync(
        string projectRoot,
        CoveragePayload payload,
        bool debug,
        IReadOnlyCollection<string> pinnedProcedureIds,
        CancellationToken ct);
}
