using Microsoft.Extensions.Logging;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Base interface for all process tasks (preprocess and postprocess) in Snow Transformation.
/// Defines common properties shared by both pre-process and post-process task implementations.
/// </summary>
public interface IProcessTask
{
    /// <summary>
    /// Gets the logger instance used for logging task execution progress and diagnostics.
    /// </summary>
    ILogger Logger { get; }

    /// <summary>
    /// Gets the display name of the task for identification and logging purposes.
    /// </summary>
    string TaskName { get; }

    /// <summary>
    /// Gets the execution order of the task within its process type.
    /// Lower numbers execute before higher numbers.
    /// </summary>
    int Order { get; }
}
