using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>Catalog draft + stamp service (DP-01.57, app-reuse alignment). Two modes:
/// <c>build</c> assembles a deterministic Phase-2 <c>catalog.json</c> draft from the
/// §A.2 graph + pooled outputs; <c>link</c> is the Phase 3 RL15 gate, passing the
/// product contract through verbatim and overwriting only the Section-10 bookkeeping
/// stamp. No AI: the product contract is always the caller's (curated) input.</summary>
public interface IUseCaseCatalogService
{
    /// <summary>Deterministic catalog assembly (build) or Phase-3 bookkeeping stamp
    /// (link). AI-free; byte-stable at FixedUtcNow (dynamic keys excepted).</summary>
    Result<UseCaseCatalogOutcome> Build(UseCaseCatalogRequest request);
}
