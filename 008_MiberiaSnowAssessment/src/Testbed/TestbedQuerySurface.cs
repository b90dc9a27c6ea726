/*
 * Gathers the record lists describing one testbed query into a single immutable value; five lists
 * are required, and the rest are optional.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// The last eight parameters default to null rather than to an empty list, so code reading them
/// must check for null before enumerating.
/// </summary>
public sealed record TestbedQuerySurface(
    IReadOnlyList<BranchRecord> Branches,
    IReadOnlyList<ConstantPredicateRecord> Predicates,
    IReadOnlyList<JoinEdgeRecord> Edges,
    IReadOnlyList<AssignmentRecord> Assignments,
    IReadOnlyList<SemiAntiRecord> SemiAnti,
    IReadOnlyList<string>? DerivedColumns = null,
    IReadOnlyList<InsertTargetRecord>? InsertTargets = null,
    IReadOnlyList<DerivedColumnRecord>? DerivedColumnDefinitions = null,
    IReadOnlyList<Models.TestbedInputFile>? InputFiles = null,
    IReadOnlyList<Models.TestbedKeyUsage>? KeyUsages = null,
    IReadOnlyList<Models.TestbedJsonSource>? JsonSources = null,
    IReadOnlyList<Models.TestbedHttpRequest>? HttpRequests = null,
    IReadOnlyList<Models.TestbedScriptInputFile>? ScriptInputFiles = null);
