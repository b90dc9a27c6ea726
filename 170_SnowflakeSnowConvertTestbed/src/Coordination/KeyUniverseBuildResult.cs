#nullable enable

using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// The derive pass's own audit: every universe the fixpoint formed (unions plus
/// passenger-driven splits), edges that collapsed because an ancestor reference aligned
/// them, and constraint edges that remain residual — the constraint-synthesis debt evidence
/// surfaced by testbed reports and the fleet evaluation harness.
/// </summary>
/// <param name="Universes">Every formed universe: name, canonical column labels, members.</param>
/// <param name="AlignedEdges">Constraint edges deleted because every column pair merged.</param>
/// <param name="ResidualEdges">Residual constraint edges: edge label → constraint source.</param>
internal sealed record KeyUniverseBuildResult(
    IReadOnlyList<KeyUniverseState> Universes,
    int AlignedEdges,
    IReadOnlyDictionary<string, int> ResidualEdges,
    IReadOnlyList<DerivedKeyState>? DerivedKeys = null);
