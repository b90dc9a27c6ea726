using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>An upper bound parameter and its lower-bound partner on the same base column.</summary>
internal sealed record BetweenPair(
    string Table,
    ProcedureParameterState Low,
    ProcedureColumnBindingState LowBinding,
    ProcedureParameterState High,
    ProcedureColumnBindingState HighBinding)
{
    /// <summary>
    /// The low and high bindings are on the same base column, so the low side stands for the pair.
    /// </summary>
    public string Column => LowBinding.Column;
}
