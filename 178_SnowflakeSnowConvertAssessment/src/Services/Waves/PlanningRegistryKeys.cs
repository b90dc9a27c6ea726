namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>Registry keys of the injected keys in the planning artifacts only —
/// any collision with an existing candidates.json key is a hard failure
/// (schema block-and-log).</summary>
internal static class PlanningRegistryKeys
{
    /// <summary>
    /// These keys are injected into planning artifacts; reusing a key already present in
    /// candidates.json is a hard failure.
    /// </summary>
    public const string Wave = "planning.wave";
    public const string WaveRank = "planning.waveRank";
}
