using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// The structured parse result for a DataStage Lookup stage: one stream input
/// plus the reference inputs, and the projected output columns.
/// </summary>
public class DsxLookupTransformation : Transformation
{
    /// <summary>
    /// The stream input link's DSX <c>LinkName</c>.
    /// </summary>
    public string StreamLinkName { get; set; } = string.Empty;

    /// <summary>
    /// The graph node the stream input resolves to.
    /// </summary>
    public string StreamUpstreamStageId { get; set; } = string.Empty;

    /// <summary>
    /// The reference inputs, in input order, each carrying its join-key
    /// condition.
    /// </summary>
    public IReadOnlyList<DsxLookupReferenceLink> ReferenceLinks { get; set; }
        = Array.Empty<DsxLookupReferenceLink>();

    /// <summary>
    /// One entry per output column in declared order.
    /// </summary>
    public IReadOnlyList<DsxLookupProjectedColumn> ProjectedColumns { get; set; }
        = Array.Empty<DsxLookupProjectedColumn>();
}
