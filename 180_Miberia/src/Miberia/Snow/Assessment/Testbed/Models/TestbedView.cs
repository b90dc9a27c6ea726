namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Output of the per-object agent. Mirrors `objects/VIEW.md`'s `## Output`.
/// </summary>
public sealed record TestbedView(
    string Object,
    string ObjectType,

    IEnumerable<BranchRecord> Branches,
    IEnumerable<ConstantPredicateRecord> Predicates,
    IEnumerable<JoinEdgeRecord> Edges,
    IEnumerable<AssignmentRecord> Assignments,
    IEnumerable<SemiAntiRecord> SemiAnti
) : ITestbedObjectModel
{
    /// <summary>
    /// Same default as the table model, so tables and views always carry one version unless a
    /// caller overrides it at init.
    /// </summary>
    public int SchemaVersion { get; init; } = TestbedSchema.Version;

    /// <summary>
    /// The JSON sources bound by the shape's <c>json_value</c> / <c>json_exists</c>
    /// occurrences.
    /// </summary>
    public IReadOnlyList<TestbedJsonSource>? JsonSources { get; init; }
}
