namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Specialization of <see cref="ISpcsService"/> for the orchestrator (build-coordinator)
/// pool. Adds the two verbs that only the BuildCoordinator image supports:
/// blocking on the post-startup schema-migration handshake and detecting the
/// express-install state in which the service is up but no express network
/// rule has been configured.
/// </summary>
public interface ISnowflakeOrchestratorService : ISpcsService
{
    /// <summary>
    /// Blocks until the orchestrator's logs contain the
    /// "Finished executing queries" sentinel that signals schema migrations are complete.
    /// </summary>
    Task WaitForSchemaMigrationsToBeReady(CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns <c>true</c> when the orchestrator is running, has finished its
    /// migrations, but no express network rule has been configured for inbound
    /// traffic. Used by the UI to gate workflow operations until the network
    /// rule is in place.
    /// </summary>
    Task<bool> IsNotSetUpAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Records the worker-service name that the orchestrator should look for when
    /// asking SCW to provision an express network rule (orchestrator → worker).
    /// </summary>
    void ConfigureWorkerServiceName(string workerServiceName);
}
