using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Post-merge, post-AI re-rater (DP-01.39). Consumes the merged <c>candidates.businessgroups.json</c>
/// + the LLM's per-candidate business_group impact scores, computes a deterministic 6-dim score
/// per candidate and emits a Convention-C artifact pair sorted by bg_* desc.
/// Lives in <c>Assessment</c>, independent of the bundled assessor binary top-level command layout
/// — this rater can be invoked standalone against any merged candidate set without touching the
/// assessment assembly.
/// </summary>
public interface IUseCasesRatingService
{
    /// <summary>
    /// Rate the merged candidate set: clamp / conservatively infer impact scores, compute the 6-dim
    /// score per candidate, write <c>usecases.ratings.json</c> and <c>usecases.ratings.md</c>, and
    /// return both paths plus any non-fatal warnings.
    /// </summary>
    /// <param name="request">Command options resolved by the caller.</param>
    /// <returns>
    /// <see cref="Result{T}.IsSuccess"/> with the outcome, or
    /// <see cref="Result{T}.IsFailure"/> with the categorized error code.
    /// </returns>
    Result<UseCasesRatingOutcome> Rate(UseCasesRatingRequest request);
}
