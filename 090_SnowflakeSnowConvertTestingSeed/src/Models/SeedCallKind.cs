namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>Which input-generation mode produced a case vector.</summary>
internal enum SeedCallKind
{
    /// <summary>Values observed on the source — the trace's actual calls. dataDriven.</summary>
    Logged,

    /// <summary>Synthetic never-observed values. businessLogic.</summary>
    Unknown,

    /// <summary>Deterministic slot-variation plan: calls[0]'s values on every slot except the one stepping to the next LogicUnit. businessLogic.</summary>
    Base,

    /// <summary>Derived from one uncovered LogicUnit's leverage scores. dataDriven/businessLogic.</summary>
    Witness,

    /// <summary>Deterministic stride sample of the full merged page. boundary + edge.</summary>
    Sampled,

    /// <summary>Distinct uncovered comparison literals nearest their page. dataDriven.</summary>
    BranchLiteral,

    /// <summary>Most distinct observed value pairs of the tightest LogicUnit set covering the most LogicUnits. dataDriven.</summary>
    PairWindow,

    /// <summary>Greedy pairwise within a slot subset — every LogicUnit's value pairs together, or a failure-risk-ranked subset when the LogicUnit count can't cover in the budget. dataDriven.</summary>
    Pairwise,

    /// <summary>Distinct <i>uncovered</i> observed values of types with no generator — the domain's extremes. dataDriven.</summary>
    Boundary,

    /// <summary>Every input not found — the negative-path probe. edge.</summary>
    NotFound,

    /// <summary>No input at all, even type-filling NULLs — exercises null/empty guards and default paths. edge.</summary>
    Null,
}
