/*
 * Runs pre-processing tasks in ascending Order and records each one's name, status and elapsed
 * milliseconds. Tasks are chained through FinalProcessedFolder: it starts as inputPath, each task
 * reads from it and writes to inputModifiedPath, and after the first success it points at
 * inputModifiedPath so later tasks read the modified output. A failing task is logged and marked
 * Failed but does not stop the loop, and FinalProcessedFolder stays as it was.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.ProcessExtensibilityTasks;
using System.Diagnostics;

namespace Miberia.Snow.ConversionTool
{
    public class PreProcessTaskExecutor
    {
        public string FinalProcessedFolder { get; private set; } = string.Empty;
        /// <summary>
        /// Entries from every ExecuteTasks call accumulate here, since the list is never cleared.
        /// </summary>
        public IList<ExecutedProcessInformation> ProcessesInformation { get; private set; } = new List<ExecutedProcessInformation>();
        private readonly ILogger logger;

        public PreProcessTaskExecutor(ILogger logger, IEnumerable<IPreProcessTask> tasks)
        {
            this.logger = logger;
            this.Tasks = tasks;
        }

        public IEnumerable<IPreProcessTask> Tasks { get; set; }
        public void ExecuteTasks(string inputPath, string inputModifiedPath)
        {
            FinalProcessedFolder = inputPath;
            logger.Log(LogLevel.Information, "Preprocessing Code: STARTED");
            // OrderBy is stable, so tasks with equal Order run in their enumeration order.
            foreach (var task in Tasks.OrderBy(task => task.Order))
            {

                var info = new ExecutedProcessInformation() { Name = task.TaskName };
                var watch = Stopwatch.StartNew();
                // info is a struct, so it is passed by ref; without ref, the Status set inside
                // ExecuteTask would go to a copy and be lost.
                ExecuteTask(inputModifiedPath, task, ref info);
                watch.Stop();
                info.ElapsedTime = watch.ElapsedMilliseconds;
                ProcessesInformation.Add(info);
            }
            logger.Log(LogLevel.Information, "Preprocessing Code: COMPLETED");
        }

        private void ExecuteTask(string inputModifiedPath, IPreProcessTask processTask, ref ExecutedProcessInformation processInformation)
        {
            try
            {
                logger.Log(LogLevel.Information, "Executing '{0}'", processTask.TaskName);
                processTask.Execute(FinalProcessedFolder, inputModifiedPath);
                processInformation.Status = ProcessStatus.Success;
                FinalProcessedFolder = inputModifiedPath;
            }
            catch (Exception ex)
            {
                processInformation.Status = ProcessStatus.Failed;
                logger.Log(LogLevel.Error, "The {0} task process failed throwing the next message: {1}", processTask.TaskName, ex.Message);
            }
        }
    }

    public struct ExecutedProcessInformation
    {
        public long ElapsedTime { get; set; }
        public string Name { get; set; }
        public ProcessStatus Status { get; set; }
    }
}
