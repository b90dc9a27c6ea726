using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// A split error output needs both a wired error edge and a conversion that asks to split. A
/// missing ErrorOutputRefId disables the split.
/// </summary>
public class DataConversionTransformation : Transformation
{
    public List<ColumnConversion> ColumnConversions { get; set; } = new List<ColumnConversion>();
    public string ErrorOutputRefId { get; set; }

    /// <summary>
    /// Per-column disposition consolidated across every conversion in the transformation.
    /// Whole-row disposition: if any column asks for a split error output, every row is
    /// routed to the error path and the main path receives zero rows. This matches SSIS's
    /// default row-level disposition and avoids the silent data loss of a partial split.
    /// </summary>
    public bool HasSplitErrorOutput =>
        ErrorOutputRefId != null
        && DataConvertDispositionRules.ShouldSplit(ColumnConversions);

    /// <summary>
    /// Edges on the error path resolve to the split output. When the helper returns null, the edge
    /// falls back to default resolution.
    /// </summary>
    public override string ResolveReference(DagEdge<Transformation> edge)
    {
        return ResolveSplitErrorOutput(edge, HasSplitErrorOutput, ErrorOutputRefId)
               ?? base.ResolveReference(edge);
    }
}
