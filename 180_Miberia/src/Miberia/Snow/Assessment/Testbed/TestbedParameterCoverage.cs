namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// The loss measure is not node count. Node count is paid in `linage:lineageChild` markup and
/// buys the prosecution no execution surface at all — a parameter does, because it is the only
/// way vector generation chooses a branch. So the measure is which parameters are
/// branch-linked, and what, if anything, arrived with a body the prosecution cannot yet write
/// a proposition about.
/// </summary>
public sealed record TestbedParameterCoverage(
    int Total,
    int BranchLinked,
    int ArgumentOnly
);
