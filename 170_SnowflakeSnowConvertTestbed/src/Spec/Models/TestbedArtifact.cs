/*
 * Defines an immutable record describing one testbed artifact: required lists of branches,
 * predicates, edges, assignments and columns, plus many optional sections that default to null
 * when absent. Its single method picks a name from the object name, the table name or a
 * caller-supplied fallback.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// The first nine parameters are positional and must be passed, though the two names and both
/// partition values may be null. Every later parameter defaults to null, so readers must treat a
/// null list as absent rather than empty.
/// </summary>
public sealed record TestbedArtifact(
    string? Object,
    string? Table,
    IReadOnlyList<ArtifactBranch> Branches,
    IReadOnlyList<ArtifactPredicate> Predicates,
    IReadOnlyList<ArtifactEdge> Edges,
    IReadOnlyList<ArtifactAssignment> Assignments,
    IReadOnlyList<ArtifactColumn> Columns,
    string? PartitionColumn,
    string? PartitionRange,
    string? ObjectType = null,
    IReadOnlyList<string>? PrimaryKey = null,
    ArtifactDateRange? DateRange = null,
    ArtifactNumericRange? NumericRange = null,
    IReadOnlyList<ArtifactForeignKey>? ForeignKeys = null,
    IReadOnlyList<ArtifactPredicateDecomposition>? TableChecks = null,
    IReadOnlyList<ArtifactSemiAntiJoin>? SemiAnti = null,
    IReadOnlyList<ArtifactIndex>? Indexes = null,
    ArtifactIndexKeyByteBudget? IndexKeyByteBudget = null,
    IReadOnlyList<ArtifactParameter>? Parameters = null,
    IReadOnlyList<ArtifactParameterBinding>? ParameterBindings = null,
    IReadOnlyList<string>? DerivedColumns = null,
    IReadOnlyList<ArtifactInsertTarget>? InsertTargets = null,
    IReadOnlyList<ArtifactDerivedColumnDefinition>? DerivedColumnDefinitions = null,
    ArtifactFlatFileLayout? FlatFile = null,
    IReadOnlyList<ArtifactInputFile>? InputFiles = null,
    IReadOnlyList<ArtifactKeyUsage>? KeyUsages = null,
    IReadOnlyList<ArtifactJointConstraint>? JointConstraints = null,
    ArtifactRowByteBudget? RowByteBudget = null,
    ArtifactExcelFileLayout? ExcelFile = null,
    IReadOnlyList<ArtifactJsonSource>? JsonSources = null,
    IReadOnlyList<ArtifactHttpRequest>? HttpRequests = null,
    IReadOnlyList<ArtifactScriptInputFile>? ScriptInputFiles = null)
{
    // Object takes priority over Table. For example, a null Object with Table "ORDERS" returns
    // "ORDERS". The fallback applies only when both are null, and an empty string counts as
    // present, so it is returned unchanged.
    public string? ResolvedName(string fallback) => Object ?? Table ?? fallback;
}
