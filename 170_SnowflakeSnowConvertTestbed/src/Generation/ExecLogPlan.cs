using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>The result of planning live calls: the columns whose distinct values must be sampled from the database and the procedures whose bindings must be inspected, with their declared shapes precomputed by the planner.</summary>
internal sealed record ExecLogPlan(
    IReadOnlyList<ColumnSampleRequest> Requests,
    IReadOnlyList<TestbedConstraintSourceState> Procedures,
    IReadOnlyDictionary<TestbedConstraintSourceState, ProcedureBindingShape> Shapes);
