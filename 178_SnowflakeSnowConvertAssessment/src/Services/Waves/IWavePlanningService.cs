using Snowflake.SnowConvert.Assessment.Models.Waves.Planning;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Deterministic wave planning (pipeline-design §3.9, §14 Phase 3 — DP-01.45
/// RL10–RL13). Pure set-arithmetic over <c>candidates.json</c>: planning-set =
/// eligible candidates; the plan is a TOTAL PARTITION
/// of the planning set (RL12) with hard priority tiers of its own —
/// tops-then-cap with user_prioritized PROTECTED above cap, redundant rows go to wave 2,
/// the terminal etl partition goes to wave 3 whole — and a three-key contributor
/// schedule that never overlaps two distinct use cases inside one wave (RL11). Reads no
/// <c>candidates.numeric.json</c> and writes nothing under <c>source/_snow_convert/</c>
/// (tests assert before/after snapshots).
/// </summary>
public interface IWavePlanningService
{
    /// <summary>Execute the planning pass; <c>wave_count</c>=3 always (notes-only waves 2/3).</summary>
    Result<WavePlanOutcome> Plan(WavePlanRequest request);
}
