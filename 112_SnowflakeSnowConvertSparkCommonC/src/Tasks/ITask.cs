namespace Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
/// <summary>
/// ExecuteTask returns whether the task succeeded.
/// </summary>
public interface ITask
{
    /// <summary>
    /// The name of the task
    /// </summary>
    string TaskName { get; }

    /// <summary>
    /// A method to execute
    /// </summary>
    bool ExecuteTask();
}
