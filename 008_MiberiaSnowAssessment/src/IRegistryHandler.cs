namespace Miberia.Snow.Assessment;

/// <summary>
/// Registry handler component which takes all funtionality related to
/// registries and using the registries in the perform RegistryWorkflow.
/// </summary>
public interface IRegistryHandler
{
    /// <summary>
    /// Runs the registry workflow that the handler coordinates.
    /// </summary>
    void ExecuteRegistryWorkflow();
}
