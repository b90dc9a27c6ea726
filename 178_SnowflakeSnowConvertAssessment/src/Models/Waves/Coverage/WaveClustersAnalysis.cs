using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

/// <summary>
/// The smallest-bin clusters payload (<c>analysis.json → metrics/bins/unbinned</c>),
/// pre-aggregated by the Python side. Meaningful roots (hides data-only noise)
/// → partition into minimum-size bins (the rest are <c>Unbinned</c>, the honest
/// count) → derive the data-only rest and the draft use cases the clusters imply.
/// Note the bin rows live in <c>metrics</c> but are <i>slices</i>, not metrics:
/// <c>unbinned</c> is decision data for the triage summary card, and each bin's
/// member list powers the artifact modal — so the analyzer models them here, with
/// bin member lists carried as member <i>ids</i> (resolved against the slice's
/// inlined objects).
/// </summary>
public sealed record WaveClustersSummary
{
    /// <summary>Meaningful orphan roots considered for binning (data-only hidden).</summary>
    public required int MeaningfulRoots { get; init; }

    /// <summary>Distinct code entry points (the draft logical groups) in these bins.</summary>
    public required int BusinessRoots { get; init; }

    /// <summary>Data-only roots (unorchestrated-SPs) — the data-oriented execution group.</summary>
    public required int DataOnlyRoots { get; init; }

    /// <summary>Roots already covered by an existing use-case scope (marked covered).</summary>
    public required int AlreadyCovered { get; init; }

    /// <summary>
    /// Draft use cases this understanding implies — the business roots.
    /// This is the builder's decision input, distinct from a slice's
    /// <see cref="WaveUseCaseFocus.UseCaseCount"/> (supplied scopes;
    /// draft output has none).
    /// </summary>
    public required int DraftUseCases { get; init; }

    /// <summary>Roots placed in bins.</summary>
    public required int Binned { get; init; }

    /// <summary>
    /// Roots left over because every bin is already at its size cap — the honest
    /// "not feasible as small splittable pieces" count, <b>not</b> a failure.
    /// </summary>
    public required int Unbinned { get; init; }

    /// <summary>Number of bins produced.</summary>
    public required int BinCount { get; init; }

    /// <summary>
    /// The configured bin root-count cap.
    /// </summary>
    public required int MaxRootsPerBin { get; init; }

    /// <summary>
    /// True when the raise-until-bounded-closure retry raised the cap above
    /// <see cref="MaxRootsPerBin"/> to reach bounded work — so an oversized bin is
    /// truly closure-dominated, not just under-binned at the floor.
    /// </summary>
    public required bool BinSizeRaised { get; init; }

    /// <summary>
    /// Projected domain coverage when the clusters are turned into use cases,
    /// implied domain only: "X of Y tables in N use cases". Rendered in the
    /// Coverage section.
    /// </summary>
    public required WaveProjectedCoverage Projected { get; init; }
}

/// <summary>
/// Projected coverage — the analyzer's shape for the decision payload's
/// <c>projected_coverage</c>, which the artifact reads back
/// (<see cref="ClustersReader"/>); <see cref="Pct"/> renders
/// as the "N%" label rather than making the artifact do the division.
/// </summary>
public sealed record WaveProjectedCoverage
{
    /// <summary>Denominator: every defined table (names only — schemas differ by platform).</summary>
    public required int Objects { get; init; }

    /// <summary>How many planned use cases have a non-empty object slice.</summary>
    public required int Planned { get; init; }

    /// <summary>Share of <see cref="Objects"/> covered, as a percentage.</summary>
    public required double Pct { get; init; }
}
