/*
 * Holds an update strategy's expression and flags; only ForwardRejectedRows defaults to true. A
 * target subclass keeps a reference to the update strategy that precedes it, which may be null.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class UpdateStrategyTransformation : Transformation
{
    public string UpdateStrategyExpression { get; set; } = string.Empty;
    public bool IsOptimizedForDirectTarget { get; set; } = false;
    public bool ForwardRejectedRows { get; set; } = true;
    public bool MultipleOverrides { get; set; } = false;
    public bool OverridenOnSessions { get; set; } = false;
}

public class UpdateStrategyTargetTransformation : TargetTransformation
{
    public UpdateStrategyTransformation? PrecedingUpdateStrategy { get; set; }
}
