using Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

/// <summary>
/// The result of one wave clustering run: the wave buckets plus the
/// plumbing and data-only summaries.
/// </summary>
/// <param name="Summary">Totals over the buckets.</param>
/// <param name="Bins">One bin per wave.</param>
/// <param name="Plumbing">Bin-free carve-out members.</param>
/// <param name="DataOnly">Data-only members, with their category.</param>
internal sealed record WaveClusterResult(
    WaveClustersSummary Summary,
    IReadOnlyList<WaveBin> Bins,
    WavePlumbingSummary Plumbing,
    WaveDataOnlySummary DataOnly);
