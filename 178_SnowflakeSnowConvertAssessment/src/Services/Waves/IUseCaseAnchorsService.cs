using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>Generic anchor discovery service: grep → dedup → rank → anchors.json.
/// Reinterprets BODS catalog.setup items 1–4 for any customer source repo.
/// Output contract: pipeline-design §A.3.2 / <c>use-case-anchors.schema.json</c>.</summary>
public interface IUseCaseAnchorsService
{
    /// <summary>Scan sources, identify use-case anchors, write <c>anchors.json</c>
    /// (+ companions). Deterministic on identical inputs; no AI.</summary>
    Result<UseCaseAnchorsOutcome> Scan(UseCaseAnchorsRequest request);
}
