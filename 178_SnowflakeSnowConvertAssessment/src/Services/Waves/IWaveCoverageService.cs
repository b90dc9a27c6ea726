using Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Pass-B3 reverse use-case → artifact coverage probe (TECH-DP-E2E-CONSUMPTION-BENCHMARK-D0 §6 Pass B;
/// DP-01.36). Reads a hydrated (Pass-B2) consumption-analysis output, resolves every candidate's anchor
/// item to the fetched directory columns of the source item(s) that cover it, and writes the machine
/// module <c>coverage.items.json</c> + companion <c>coverage.items.md</c>. Project-agnostic and
/// hand-stable under test.
/// </summary>
public interface IWaveCoverageService
{
    /// <summary>
    /// Execute the coverage probe. Fails fast (validation) on a missing or schema-invalid analysis or on
    /// missing <c>directory.columns.json</c> input; otherwise returns <see cref="WaveCoverageOutcome"/>
    /// for the success path.
    /// </summary>
    Result<WaveCoverageOutcome> Measure(WaveCoverageRequest request);

    /// <summary>
    /// Execute the lean coverage HOLDER stage with its deterministic in-process item_group substrate
    /// (TECH-DP-WAVE-COVERAGE-ITEM-GROUP-CLUSTER-SPLIT, DP-01.48): anchor-resolve candidates, group per
    /// source item, and cluster affinity-connected artifacts into disjoint item_groups via
    /// GraphClusteringService. TCC-only output. Fails fast (validation) on a missing/schema-invalid
    /// analysis or missing directory.columns.json.
    /// </summary>
    Result<WaveClusterOutcome> Cluster(WaveClusterRequest request);
}
