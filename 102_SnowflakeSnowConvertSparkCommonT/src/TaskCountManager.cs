/*
 * Hands out sequential task numbers. Each GetTaskCount call bumps a process-wide static counter
 * and returns an instance holding the new value. TotalTaskCount always reads the current shared
 * counter.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using SparkCommon.Contracts.Tasks;

public sealed class TaskCountManager : ITaskCountManager
{
    private static int totalTaskCount = 0;

    private TaskCountManager()
    {
    }

    public int TotalTaskCount => totalTaskCount;

    public int CurrentTaskNumber { get; private set; }

    public static TaskCountManager GetTaskCount()
    {
        var taskCountManager = new TaskCountManager();
        totalTaskCount += 1;
        taskCountManager.CurrentTaskNumber = totalTaskCount;
        return taskCountManager;
    }
}
