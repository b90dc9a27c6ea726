using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// A reviewable draft of business use cases, produced by AI from the per-target
/// bundles and reviewed by a human. It carries business language only: no
/// connector data, SQL, database or schema names, credentials, or machine paths.
public sealed record UseCaseCatalogDraftFile
{
    public int SchemaVersion { get; init; }

    /// <summary>
    /// Non-required and with no default, so a draft built without it leaves it null rather than
    /// empty.
    /// </summary>
    public IReadOnlyList<UseCaseCatalogDraft> UseCases { get; init; }

    /// Too-generic technical-group descriptions the reviewer should rename in business
    /// language. Empty when every group carries a recognized business purpose.
    public IReadOnlyList<TechnicalGroupDraft> TechnicalGroups { get; init; }
}

/// One candidate business use case, with the evidence and gaps a reviewer must
/// settle before the assessment handoff is final.
public sealed record UseCaseCatalogDraft
{
    public string Id { get; init; }

    public string Name { get; init; }

    public string Purpose { get; init; }

    public IReadOnlyList<string> GroupKeys { get; init; }

    public IReadOnlyList<string> AnchorIds { get; init; }

    public string WhyFound { get; init; }

    public string HowFound { get; init; }

    public string EnablesOnSnowflake { get; init; }

    public IReadOnlyList<string> Evidence { get; init; }

    public IReadOnlyList<string> OpenQuestions { get; init; }

    public string Origin { get; init; }

    public IReadOnlyList<string> MissingEvidence { get; init; }
}

/// A too-generic technical-group description the reviewer should re-divide before
/// regrouping. Either it covers too much with no identifying
/// evidence (a low-signal reason), or it spans several unrelated objects with no
/// shared business reality (a named mixed-purpose catch-all).
public sealed record TechnicalGroupDraft
{
    /// <summary>
    /// Names a group that must already exist so the reviewer can re-divide it before regrouping.
    /// </summary>
    public string GroupKey { get; init; }

    /// Why too generic, in concrete connector terms (counts, shape, external spread) -
    /// never the wooden fallback boilerplate.
    public string Reason { get; init; }
}

/// One catalog entry the draft producer fills in: identity, business
/// classification, evidence, and grade.
public sealed record CatalogUseCase
{
    public required string Id
    {
        get; init;
    }

    public required string Name
    {
        get; init;
    }

    public required string Purpose
    {
        get; init;
    }

    /// <summary>
    /// Grade is free text on this record, so any allowed values are kept by whoever fills it in.
    /// </summary>
    public required string Grade
    {
        get; init;
    }

    public required string Origin
    {
        get; init;
    }

    public required IReadOnlyList<string> MissingEvidence
    {
        get; init;
    }

    public required IReadOnlyList<string> GroupKeys
    {
        get; init;
    }

    public required IReadOnlyList<string> AnchorIds
    {
        get; init;
    }

    /// <summary>
    /// Unlike the draft record, the catalog entry carries its members as well as its anchors.
    /// </summary>
    public required IReadOnlyList<string> MemberIds
    {
        get; init;
    }

    /// <summary>
    /// Count of evidence gaps; it is set on its own and is not derived from MissingEvidence here.
    /// </summary>
    public required int MissingCount
    {
        get; init;
    }

    /// How many of the use case's indicative handoff-star members the target graph references back
    /// (their one-hop, connector-locatable neighborhood intersects the graph) - the graph's own
    /// answer to whether this business thread connects. 0 is the weak-anchor refusal signal;
    /// the star stays indicative, never enumerated.
    public required int SharedMemberCount
    {
        // 0 means none of the indicative star members is referenced back by the target graph,
        // which is the weak-anchor refusal signal; any positive count shows the thread connects.
        get; init;
    }

    public required IReadOnlyList<string> Evidence
    {
        get; init;
    }

    public required IReadOnlyList<string> OpenQuestions
    {
        get; init;
    }
}

/// The target's evidence estate for the bring-your-own draft: graph-backed counts and
/// bounded object samples. Bytes stay with the connector; nothing here leaves the
/// tenant.
public sealed record UseCaseEstate
{
    /// Connector-extracted total row counts, keyed by kind ("tables", "views").
    public required IReadOnlyDictionary<string, int> Counts
    {
        // These are full connector totals, not the sample sizes; a kind can show a large count
        // beside a short capped sample.
        get; init;
    }

    /// Deterministically ordered, cap-bounded object samples, keyed by kind.
    public required IReadOnlyDictionary<string, WaveBoundedList<WaveObjectSummary>> Samples
    {
        // Each list is capped and ordered deterministically, so a sample is never the whole estate
        // and repeated drafts see the same objects.
        get; init;
    }
}
