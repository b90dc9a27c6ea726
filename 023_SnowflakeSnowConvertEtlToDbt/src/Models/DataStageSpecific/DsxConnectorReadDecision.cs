namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
/// <summary>
/// The read mode decision for a connector source, including the dispatch
/// branch of an <see cref="DsxConnectorReadKind.Indirect"/> read.
/// </summary>
/// <param name="Kind">
/// The mode decision for the read record.
/// </param>
/// <param name="Branch">
/// The indirect-mode dispatch branch; meaningful only under
/// <see cref="DsxConnectorReadKind.Indirect"/>, <c>-1</c> under every other kind.
/// </param>
/// <param name="UnreproducibleCause">
/// Why the decision is <see cref="DsxConnectorReadKind.Unreproducible"/>, or null for
/// every other shape.
/// </param>
/// <param name="DiscardedQuery">
/// A source query that was set aside instead of being used for the read, or null.
/// </param>
public record DsxConnectorReadDecision(
    DsxConnectorReadKind Kind,
    int Branch,
    string UnreproducibleCause = null,
    string DiscardedQuery = null);
