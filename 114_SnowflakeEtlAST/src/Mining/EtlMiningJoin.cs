using System.Collections.Generic;

namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// A join recorded on a component.
/// </summary>
/// <param name="Kind">The kind of join record.</param>
/// <param name="JoinType">The recorded join type.</param>
/// <param name="KeyPairs">Left/right key equalities, possibly empty.</param>
/// <param name="Conditions">Conditions carried beyond the key pairs.</param>
/// <param name="Query">The embedded query text.</param>
/// <param name="RedirectsNoMatch">Whether rows without a match are redirected.</param>
/// <param name="ReferenceQuery">The reference query, or <c>null</c>.</param>
public sealed record EtlMiningJoin(
    EtlMiningJoinKind Kind,
    string JoinType,
    IReadOnlyList<EtlMiningKeyPair> KeyPairs,
    IReadOnlyList<string> Conditions,
    string Query,
    bool RedirectsNoMatch = false,
    string? ReferenceQuery = null);
