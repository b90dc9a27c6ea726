/*
 * Immutable MessagePack record describing how a column is derived: a source column, an expression,
 * and origin strings. Integer keys fix each member's serialized position, so renumbering them
 * breaks previously stored data.
 */
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record ColumnDerivationState
{
    internal const string LoaderSource = "loader";
    internal const string FilterSource = "filter";
    internal const string EnrichmentSource = "enrichment";

    [Key(0)] public string FromColumn { get; init; } = string.Empty;

    [Key(1)] public ExprState Expression { get; init; } = new();

    [Key(2)] public string MinedIn { get; init; } = string.Empty;

    [Key(3)] public string CarriedFrom { get; init; } = string.Empty;

    [Key(4)] public string Source { get; init; } = string.Empty;

    /// <summary>
    /// Excluded from serialization; true only for an exact, case-sensitive match with "enrichment".
    /// </summary>
    [IgnoreMember]
    internal bool IsProposed => string.Equals(Source, EnrichmentSource, StringComparison.Ordinal);
}
