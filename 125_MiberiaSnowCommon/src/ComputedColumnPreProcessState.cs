using System.Collections.Generic;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

/// <summary>
/// Per-file state for the computed-column classification pre-pass.
/// Collects UnsupportedComputedColumnReason values raised while parsing
/// inside a GeneratedAsDefinedAs clause in a CREATE TABLE.
/// </summary>
public sealed class ComputedColumnPreProcessState
{
    public bool IsInsideComputedColumn { get; set; }

    /// <summary>
    /// Filled only while IsInsideComputedColumn is true.
    /// </summary>
    public List<UnsupportedComputedColumnReason> PendingUnsupportedReasons { get; } = [];

    /// <summary>
    /// Clears both the flag and the reasons, so nothing carries over into the next computed column.
    /// </summary>
    public void Reset()
    {
        IsInsideComputedColumn = false;
        PendingUnsupportedReasons.Clear();
    }
}
