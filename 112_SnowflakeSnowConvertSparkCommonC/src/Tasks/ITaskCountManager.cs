namespace Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;

/// <summary>
/// Manages the number of tasks executed and the current task number.
/// </summary>
public interface ITaskCountManager
{
    /// <summary>
    /// Total number of tasks that will be converted across all executions.
    /// </summary>
    int TotalTaskCount { get; }

    /// <summary>
    /// The number of the task currently being executed.
    /// </summary>
    int CurrentTaskNumber { get; }
}
