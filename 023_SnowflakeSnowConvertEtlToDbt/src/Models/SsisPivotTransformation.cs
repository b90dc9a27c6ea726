/*
 * A pivot node: the pivot key column, whether unmatched key values pass through, the output column
 * descriptors, the declared input columns and the declared input sort order.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class SsisPivotTransformation : Transformation
{
    public string PivotKeyColumnName { get; set; } = string.Empty;
    public bool PassThroughUnmatchedPivotKeys { get; set; }
    /// <summary>
    /// Collections default to empty arrays, so readers can enumerate them without null checks.
    /// </summary>
    public IReadOnlyList<PivotOutputColumn> PivotColumns { get; set; } = System.Array.Empty<PivotOutputColumn>();
    public IReadOnlyList<SsisPivotInputColumn> PivotInputColumns { get; set; } = System.Array.Empty<SsisPivotInputColumn>();

    /// <summary>
    /// Declared input sort order; empty for unsorted Pivot inputs.
    /// </summary>
    public IReadOnlyList<OrderSpecifier> DeclaredInputOrder { get; set; } = System.Array.Empty<OrderSpecifier>();
}
