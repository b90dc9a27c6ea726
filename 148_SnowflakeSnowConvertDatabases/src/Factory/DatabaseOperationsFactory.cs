using System;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;

namespace Snowflake.SnowConvert.Databases.Factory;

/// <summary>
/// Factory for creating database-specific operations implementations.
/// Uses DbType + keyed services to create appropriate implementations.
/// </summary>
public class DatabaseOperationsFactory : IDatabaseOperationsFactory
{
    private IServiceProvider serviceProvider;

    public DatabaseOperationsFactory(IServiceProvider serviceProvider)
    {
        this.serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Creates source database operations for a specific database type.
    /// </summary>
    /// <param name="dbType">The type of the source database.</param>
    /// <param name="connectionString">Connection string used by the operations.</param>
    /// <param name="cancellationToken">Cancellation token to bind to the operation.</param>
    /// <returns>Database-specific operations implementation.</returns>
    public ISourceDatabaseOperations CreateSourceOperations(DbType dbType, string connectionString, CancellationToken cancellationToken)
    {
        // Each database type is resolved as a keyed service, so an unregistered dbType throws here
        // instead of returning null.
        var operations = serviceProvider.GetRequiredKeyedService<ISourceDatabaseOperations>(dbType);
        // The context has to be bound before the caller gets the operations, or they would run
        // without a connection string or cancellation token.
        operations.InitializeContext(connectionString, cancellationToken);
        return operations;
    }

    /// <summary>
    /// Creates target database operations (always Snowflake).
    /// </summary>
    /// <param name="connectionString">Connection string used by the operations.</param>
    /// <param name="cancellationToken">Cancellation token to bind to the operation.</param>
    /// <returns>Snowflake-specific operations implementation.</returns>
    public ITargetDatabaseOperations CreateTargetOperations(string connectionString, CancellationToken cancellationToken)
    {
        // The target is always resolved under the Snowflake key, whatever the source type is.
        var operations = serviceProvider.GetRequiredKeyedService<ITargetDatabaseOperations>(DbType.Snowflake);
        operations.InitializeContext(connectionString, cancellationToken);
        return operations;
    }
}
