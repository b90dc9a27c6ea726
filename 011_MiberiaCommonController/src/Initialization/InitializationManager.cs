using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.Controller.Initialization;

/// <summary>
/// Manages the asynchronous initialization of multiple tasks.
/// This class provides functionality to register, execute, and monitor the
/// progress and results of a collection of <see cref="IInitializationTask"/> instances.
/// </summary>
/// <param name="logger">The logger instance used for diagnostic and error messages.</param>
public class InitializationManager(ILogger logger)
{
    /// <summary>
    /// Contains key name:value pairs of the initialization results.
    /// </summary>
    private readonly Dictionary<string, string> initializationResults = new();

    /// <summary>
    /// Hardcoded data that determines which InitializationTasks store their results.
    /// This is done this way because at the time of designing the InitializationTask architecture,
    /// there is only one need of storing results upon initialization.
    /// </summary>
    private readonly HashSet<string> tasksToStoreParameters = new()
    {
        "ConversionStatusUpdateTask"
    };
    /// <summary>
    /// Null until StartAsyncInitialization runs; waiting before that returns at once.
    /// </summary>
    private Task? initializationTask;
    
    /// <summary>
    /// Starts the asynchronous initialization process by running all provided initialization tasks.
    /// </summary>
    /// <param name="initializationTasks">The collection of <see cref="IInitializationTask"/> instances to execute.</param>
    public void StartAsyncInitialization(ICollection<IInitializationTask> initializationTasks)
    {
        // Task.Run starts the tasks off the caller's thread, so the caller continues while they
        // run.
        initializationTask = Task.Run(async () => await RunAllInitializationTasks(initializationTasks));
    }

    /// <summary>
    /// Waits for the completion of the asynchronous initialization tasks with a specified timeout.
    /// Stores the results of the initialization in a dictionary for further use if necessary.
    /// </summary>
    /// <param name="timeoutMilliseconds">The maximum amount of time, in milliseconds, to wait for the initialization tasks to complete. Default is 15,000 ms (15 seconds).</param>
    public void WaitForInitializationCompletion(int timeoutMilliseconds = 15000)
    {
        // Returns without waiting when initialization was never started.
        if (initializationTask == null)
        {
            return;
        }

        try
        {
            logger?.LogInfo("Waiting for initialization tasks to complete...");
            // On timeout the tasks are not cancelled; they keep running and can still store
            // results later.
            if (initializationTask.Wait(timeoutMilliseconds))
            {
                if (initializationTask.IsFaulted)
                {
                    // The base exception is logged instead of the AggregateException wrapper;
                    // RunAllInitializationTasks catches task errors, so faults mostly come from
                    // the loop itself.
                    var exception = initializationTask.Exception?.GetBaseException() ?? initializationTask.Exception;
                    logger?.LogError(exception, "Initialization tasks completed with errors");
                }
                else
                {
                    logger?.LogInfo("Initialization tasks completed successfully.");
                }
            }
            else
            {
                logger?.LogWarning($"Initialization tasks did not complete within {timeoutMilliseconds}ms timeout");
            }
        }
        catch (Exception exception)
        {
            // Waiting never throws; problems are only logged.
            logger?.LogError(exception, "An unexpected exception occurred while waiting for initialization tasks");
        }
    }

    /// <summary>
    /// Applies the stored initialization results to the provided dictionary of additional parameters.
    /// This method should be called after initialization tasks are completed. 
    /// </summary>
    /// <param name="additionalParameters">A dictionary of additional parameters to which the initialization results will be added.</param>
    public void ApplyInitializationResults(IDictionary<string, string> additionalParameters)
    {
        // Locks the same dictionary the result callback writes, since late tasks may still be
        // adding results.
        lock (initializationResults)
        {
            foreach (var result in initializationResults)
            {
                // The indexer overwrites keys already present in the caller's dictionary.
                additionalParameters[result.Key] = result.Value;
            }
        }
    }

    private async Task<bool> RunAllInitializationTasks(ICollection<IInitializationTask> initializationTasks)
    {
        // A null or empty collection counts as success.
        if (initializationTasks == null || initializationTasks.Count == 0)
        {
            logger?.LogInfo("No initialization tasks to run");
            return true;
        }

        var completedTasks = 0;
        var totalTasks = initializationTasks.Count;
        var overallSuccess = true;
        
        // Results are stored under a lock because this runs on a pool thread while other threads
        // may read them.
        var resultCallback = (string key, string value) =>
        {
            lock (initializationResults)
            {
                initializationResults[key] = value;
                logger?.LogDebug("Stored initialization result: " + key + " = " + value);
            }
        };

        foreach (var task in initializationTasks)
        {
            var taskName = task.Name;
            try
            {
                // The counter is incremented before the task runs, so the first task logs as 1/N.
                logger?.LogInfo($"Starting initialization task: {taskName} ({++completedTasks}/{totalTasks})");
                
                var shouldStoreParameters = ShouldStoreParametersForTask(taskName);
                // Only tasks whose name is listed receive a callback; others get null and their
                // results are dropped.
                var addParametersResult = shouldStoreParameters ? resultCallback : null;
                
                var success = await task.InitializeAsync(addParametersResult);
                
                if (!success)
                {
                    logger?.LogError($"Initialization task {taskName} failed to complete");
                    overallSuccess = false;
                    // A failure does not stop the loop; later tasks still run and only the overall
                    // result becomes false.
                    continue;
                }
                
                logger?.LogInfo($"Initialization task {taskName} completed successfully");
            }
            catch (Exception ex)
            {
                // Exceptions are caught per task so one throwing task does not stop the rest.
                logger?.LogError(ex, $"An exception occurred while running initialization task {taskName}");
                overallSuccess = false;
            }
        }
        
        return overallSuccess;
    }
    
    private bool ShouldStoreParametersForTask(string taskName)
    {
        return tasksToStoreParameters.Contains(taskName);
    }
}
