using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>Generic use-case candidate extraction service: WavesAnalysisOutput + TableUsage → 5-dim
/// scored candidates.json + candidates.md.</summary>
public interface IUseCaseCandidatesService
{
    /// <summary>
    /// Turns the waves analysis output and table usage into candidates scored on five dimensions,
    /// written as candidates.json and candidates.md.
    /// </summary>
    Result<UseCaseCandidatesOutcome> Propose(UseCaseCandidatesRequest request);
}
