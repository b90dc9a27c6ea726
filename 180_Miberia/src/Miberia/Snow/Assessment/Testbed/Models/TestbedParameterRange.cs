/*
 * Immutable records describe a testbed object: a parameter's bounds, a literal that must appear at
 * or after a position, and a routine object that gathers its branches, constant predicates, join
 * edges, assignments, semi/anti records and init-only lists of parameters, inputs, keys and
 * requests. They only carry data, and as records they compare by value.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;
/// <summary>
/// Both bounds are stored as strings whatever Kind is, and equality also covers the two init-only
/// properties.
/// </summary>
public sealed record TestbedParameterRange(string Kind, string Low, string High)
{
    public string? DerivedFrom { get; init; }
    public string? LimitType { get; init; }
}
/// <summary>
/// MinPosition is not range-checked, so zero or negative values are kept as given.
/// </summary>
public sealed record TestbedRequiredLiteral(string Literal, int MinPosition);
/// <summary>
/// The five sequences are IEnumerable, so a deferred query behind them runs again each time it is
/// enumerated; record equality compares them by reference, not by content.
/// </summary>
public sealed record TestbedRoutineObject(string Object, string ObjectType, System.Collections.Generic.IEnumerable<Miberia.Snow.Assessment.Testbed.BranchRecord> Branches, System.Collections.Generic.IEnumerable<Miberia.Snow.Assessment.Testbed.ConstantPredicateRecord> Predicates, System.Collections.Generic.IEnumerable<Miberia.Snow.Assessment.Testbed.JoinEdgeRecord> Edges, System.Collections.Generic.IEnumerable<Miberia.Snow.Assessment.Testbed.AssignmentRecord> Assignments, System.Collections.Generic.IEnumerable<Miberia.Snow.Assessment.Testbed.SemiAntiRecord> SemiAnti) : Miberia.Snow.Assessment.Testbed.Models.ITestbedObjectModel
{
    /// <summary>
    /// Stays 1 unless an object initializer sets another value.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;
    /// <summary>
    /// None of these lists has an initializer, so each stays null when the creator does not set it.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<string> DerivedColumns { get; init; }
    public System.Collections.Generic.IReadOnlyList<Miberia.Snow.Assessment.Testbed.DerivedColumnRecord> DerivedColumnDefinitions { get; init; }
    public System.Collections.Generic.IReadOnlyList<Miberia.Snow.Assessment.Testbed.InsertTargetRecord> InsertTargets { get; init; }
    public System.Collections.Generic.IReadOnlyList<TestbedParameter> Parameters { get; init; }
    public System.Collections.Generic.IReadOnlyList<Miberia.Snow.Assessment.Testbed.ParameterBindingRecord> ParameterBindings { get; init; }
    /// <summary>
    /// Nullable here, so a missing coverage result is null.
    /// </summary>
    public TestbedParameterCoverage? ParameterCoverage { get; init; }
    public System.Collections.Generic.IReadOnlyList<Snowflake.SnowConvert.Testbed.Contracts.PredicateDiagnostic> Diagnostics { get; init; }
    public System.Collections.Generic.IReadOnlyList<TestbedJointConstraint> JointConstraints { get; init; }
    public System.Collections.Generic.IReadOnlyList<TestbedInputFile> InputFiles { get; init; }
    public System.Collections.Generic.IReadOnlyList<TestbedKeyUsage> KeyUsages { get; init; }
    public System.Collections.Generic.IReadOnlyList<TestbedHttpRequest> HttpRequests { get; init; }
    public System.Collections.Generic.IReadOnlyList<TestbedScriptInputFile> ScriptInputFiles { get; init; }
}
