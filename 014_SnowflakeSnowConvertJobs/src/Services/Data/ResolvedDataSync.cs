using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Resolved synchronization settings for one table, after merging CLI flags, the table's
/// workflow-config block, and strategy defaults. <c>LoadTableCommand</c>, <c>WorkflowRunner</c> and
/// the orchestrator adapter all need the same answers — which strategy, whether to sync, which
/// checksum expression — so the precedence rules live here rather than being re-derived at each
/// call site (<c>--sync</c> bare is checksum + no track_modifications, which a bespoke
/// caller-side default would silently get wrong).
/// </summary>
/// <param name="Strategy">"watermark", "checksum", or "scd2". Normalized by the caller.</param>
/// <param name="ChecksumExpression">Null for the snapshot default, where no expression applies.</param>
/// <param name="WatermarkColumn">Null for checksum and scd2.</param>
/// <param name="TrackModifications">Watermark-only; null for other strategies.</param>
/// <param name="TrackDeletions">Watermark-only; null for other strategies.</param>
/// <param name="PrimaryKeyColumns">
/// Table-level key columns, resolved with the same flag-over-config precedence as the other
/// options. Null when no table has them configured. Read this through
/// <see cref="NeedsPrimaryKey"/>, not directly — it is a list, not a boolean cross-check, so
/// presence alone does not prove the feature is on.
/// </param>
public sealed record ResolvedDataSync(
    string Strategy,
    string? ChecksumExpression = null,
    string? WatermarkColumn = null,
    bool? TrackModifications = null,
    bool? TrackDeletions = null,
    IReadOnlyList<string>? PrimaryKeyColumns = null)
{
    /// <summary>
    /// True when the effective configuration calls for modification tracking or hard-delete
    /// propagation, which needs the destination table's primary key. Only meaningful for the
    /// watermark strategy; every other strategy is false here.
    ///
    /// Recomputed from the resolved fields rather than read as a stored flag.
    /// </summary>
    public bool NeedsPrimaryKey =>
        Strategy == "watermark" && (TrackModifications == true || TrackDeletions == true);
}
