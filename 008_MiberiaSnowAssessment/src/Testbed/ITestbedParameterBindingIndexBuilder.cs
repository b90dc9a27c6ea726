/*
 * Contract for combining mined predicate, assignment, parameter, variable-flow and insert-target
 * records into a list of parameter binding records.
 */
namespace Miberia.Snow.Assessment.Testbed;

using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Builds the parameter binding records.
/// </summary>
public interface ITestbedParameterBindingIndexBuilder
{
    /// <summary>
    /// insertTargets defaults to null, so callers without insert data can omit it; the other seven
    /// inputs have no default and must be passed.
    /// </summary>
    IReadOnlyList<ParameterBindingRecord> Build(
        IReadOnlyList<ConstantPredicateRecord> predicates,
        IReadOnlyList<AssignmentRecord> assignments,
        IReadOnlyList<TestbedParameter> parameters,
        IReadOnlySet<string> branchLinkedParameters,
        IReadOnlyList<VariableParameterFlowRecord> variableFlows,
        IReadOnlySet<string> branchReferencedVariables,
        IReadOnlyCollection<string> variableWrites,
        IReadOnlyList<InsertTargetRecord> insertTargets = null);
}
