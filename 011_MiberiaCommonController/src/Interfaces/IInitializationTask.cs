namespace Miberia.Common.Controller.Interfaces;

/// <summary>
/// A task that runs during the asynchronous initialization of the controller.
/// </summary>
public interface IInitializationTask
{
    /// <summary>
    /// The name that identifies the initialization task.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Runs the initialization task, optionally reporting key/value results through the callback.
    /// </summary>
    Task<bool> InitializeAsync(Action<string, string>? resultCallback = null);
}
