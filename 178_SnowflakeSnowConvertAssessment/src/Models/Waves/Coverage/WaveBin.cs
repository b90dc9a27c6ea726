using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

/// <summary>
/// One cluster bin: an implied slice in embryo (no scope) — the binner's output.
/// </summary>
public sealed record WaveBin
{
    /// <summary>Bin id (<c>BIN_NNN</c>).</summary>
    public required string Id { get; init; }

    /// <summary>Display label (e.g. "BIN 007").</summary>
    public required string Label { get; init; }

    /// <summary>Anchor node id — the highest-closure root in the bin.</summary>
    public required string Anchor { get; init; }

    /// <summary>True when the bin spans multiple schemas (boundary-hugging demand).</summary>
    public required bool Mixed { get; init; }

    /// <summary>Roots in the bin.</summary>
    public required int RootCount { get; init; }

    /// <summary>Members that are sole dependents of a bin root — isolated objects priced by this bin's status.</summary>
    public required int IsolatedRoots { get; init; }

    /// <summary>Suggested use-case status from the <i>bin's own</i> conversion outcome — always proposed, never inherited.</summary>
    public required string SuggestedStatus { get; init; }

    /// <summary>Confidence that earns the suggestion — the bin's own deployment, not its root's slice; the root's slice supplies only the caveat wording (<see cref="WaveBinFacts.DeployAmbiguity"/>).</summary>
    public required string SuggestedConfidence { get; init; }

    /// <summary>Root ids in this bin (stable).</summary>
    public required IReadOnlyList<string> SeedIds { get; init; }

    /// <summary>
    /// Member ids of the bin's slice. Ids the decision payloads carry: the artifact
    /// resolves packages and sources from the slice's inlined objects
    /// (<see cref="WaveArtifact.Objects"/> — the single resolver), not from this
    /// field.
    /// </summary>
    public required IReadOnlyList<string> MemberIds { get; init; }

    /// <summary>Member objects not yet in a use-case scope.</summary>
    public required int NewObjects { get; init; }

    /// <summary>Volume and status split over the bin's slice.</summary>
    public required WaveSliceMetrics Metrics { get; init; }

    /// <summary>The bin's own conversion outcome (mirrors the root slice's <see cref="WaveConversionHealth"/>; the suggestion above comes from it).</summary>
    public required WaveConversionHealth Conversion { get; init; }

    /// <summary>
    /// The fact bundle behind the suggestion — volume, boundary roles, origin
    /// mix, and the closure's whole channel spend. Computed where the graph
    /// lives; the analyzer and the LLM read the same numbers.
    /// </summary>
    public required WaveBinFacts Facts { get; init; }
}
