using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Result of `list_unsolved_view_batch`: snapshots that were
/// actually written plus the IDs the DB didn't have a row for.
/// </summary>
public sealed record UnsolvedViewBatch(
    IReadOnlyList<UnsolvedViewSnapshot> Snapshots,
    IReadOnlyList<string> Missing);
