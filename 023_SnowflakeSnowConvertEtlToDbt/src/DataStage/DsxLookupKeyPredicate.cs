using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   One join key predicate of a Lookup's reference Link's
///   <c>LinkConstraint</c> sub-record. The predicate body has the shape
///   <c>(Operator): (ReferenceColumn) (StreamLinkName).(StreamColumn)</c> with
///   an optional <c>-ci</c> token marking the predicate case-insensitive. See
///   references/components/lookup/dsx-format-reference.md.
/// </summary>
/// <param name="ReferenceColumn">
///   Reference (lookup-side) column — appears before the stream-link reference.
/// </param>
/// <param name="Operator">
///   The join operator verbatim trimmed (typically <c>=</c>, but DataStage
///   also supports <c>&gt;</c>, <c>&lt;</c>, <c>&gt;=</c>, <c>&lt;=</c>,
///   <c>&lt;&gt;</c> in key predicates).
/// </param>
/// <param name="StreamLinkName">
///   The stream-side Link's <c>Name</c> property — the canonical reference
///   between predicate and the stage's named input link set.
/// </param>
/// <param name="StreamColumn">Stream-side column name.</param>
/// <param name="Caseless">
///   Whether the predicate carries the <c>-ci</c> token marking it
///   case-insensitive against LIKE-style matching. Most numeric predicates
///   carry <c>-ci</c> despite being case-insensitive vacuously.
/// </param>
public sealed record DsxLookupKeyPredicate(
    string ReferenceColumn,
    string Operator,
    string StreamLinkName,
    string StreamColumn,
    bool Caseless);
