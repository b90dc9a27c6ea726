namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// One emitted model is the agent's output contract for that one agent; no other
/// agent depends on it. Shared routing/version key for the single materializer.
/// </summary>
public interface ITestbedObjectModel
{
    /// <summary>
    /// Together with ObjectType this routes a model to the materializer's handling for that object.
    /// </summary>
    string Object { get; }
    string ObjectType { get; }
    /// <summary>
    /// Read alongside the routing key so the single materializer can tell which contract shape it
    /// received.
    /// </summary>
    int SchemaVersion { get; }
}
