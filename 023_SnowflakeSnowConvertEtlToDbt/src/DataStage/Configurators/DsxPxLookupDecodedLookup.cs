namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// The complete set of facts a <c>PxLookup</c> stage contributes once decoded.
/// </summary>
public sealed record DsxPxLookupDecodedLookup(
    string StreamLinkName,
    string StreamUpstreamStageId,
    IReadOnlyList<DsxLookupReferenceLink> ReferenceLinks,
    IReadOnlyList<DsxLookupProjectedColumn> ProjectedColumns);
