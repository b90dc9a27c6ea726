using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>The couplings: specs carrying their drawn pools, fall back diagnostics, coupled placements.</summary>
internal sealed record FillPlanResult(
    IReadOnlyList<BranchColumnPlan> Plans,
    IReadOnlyList<string> Diagnostics,
    IReadOnlyList<PlacedFill> Placed);
