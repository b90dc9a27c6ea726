/*
 * Immutable record for one emitted operation: its id, kind, signatures and scope, plus optional
 * ALTER ADD parts and a control path that defaults to empty.
 */
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

public sealed record CoverageOperation(
    string Id,
    string Kind,
    string ExactSignature,
    string MatchKey,
    string Scope)
{
    public IReadOnlyList<string>? AlterAddParts { get; init; }

    public string ControlPath { get; init; } = "";
}
