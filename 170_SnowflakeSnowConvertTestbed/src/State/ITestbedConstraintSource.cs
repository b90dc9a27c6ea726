/*
 * Object state that exposes joins, predicates, semi- and anti-joins, and insert targets.
 * UncorrelatedViewJoinDiagnostics reads its Joins.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.State;

internal interface ITestbedConstraintSource : ITestbedObjectState
{
    IReadOnlyList<ProcedureJoinState> Joins { get; }

    IReadOnlyList<ProcedurePredicateState> Predicates { get; }

    IReadOnlyList<ProcedureSemiAntiJoinState> SemiAntiJoins { get; }

    IReadOnlyList<InsertTargetState> InsertTargets { get; }
}
