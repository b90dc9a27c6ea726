using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Per-row record linking an expected row to the branch contexts whose conditions produced it.
///
/// BranchIds is the flat union of branch identifiers for the row. BranchArms is the ordered
/// per-frame sequence; null means no per-frame data was captured for this row.
///
/// Predicate is the SQL boolean expression for the row, or empty when none was captured.
/// </summary>
internal sealed record RowBranchProvenance(
    [property: JsonPropertyName("branch_arms")] IReadOnlyList<RowBranchArm>? BranchArms,
    [property: JsonPropertyName("branch_ids")] IReadOnlyList<string> BranchIds,
    [property: JsonPropertyName("predicate")] string? Predicate,
    [property: JsonPropertyName("row")] int Row);
