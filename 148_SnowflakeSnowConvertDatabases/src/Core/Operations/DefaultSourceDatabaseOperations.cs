using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

/// <summary>
/// Base class for operations that interact with source databases.
/// Provides default implementations for common functionality and a framework
/// for dependency injection of query, execution, and metadata operations.
/// </summary>
public abstract class DefaultSourceDatabaseOperations : OperationsContext, ISourceDatabaseOperations
{
    /// <summary>
    /// Set once in the constructor; the public properties return these same instances.
    /// </summary>
    private IExecutorProvider _executorProvider;
    private IMetadataOperations _metadataOperations;
    private IDataMigrationOperations _dataMigrationOperations;
    private IObjectDefinitionOperations _objectDefinitionOperations;
    private IDeploymentOperations _deploymentOperations;

    /// <summary>
    /// Initializes a new instance of the DefaultSourceDatabaseOperations class.
    /// </summary>
    /// <param name="queryProvider">Provides database-specific SQL queries</param>
    /// <param name="executorProvider">Handles database connection and query execution</param>
    /// <param name="metadataOperations">Handles database metadata operations (schemas, databases, etc.)</param>
    /// <param name="dataMigrationOperations">Handles data migration operations</param>
    /// <param name="objectDefinitionOperations">Provides access to database object definitions</param>
    /// <param name="deploymentOperations">Handles script deployment to target databases</param>
    /// <param name="databaseType">The type of database this instance represents</param>
    protected DefaultSourceDatabaseOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        IMetadataOperations metadataOperations,
        IDataMigrationOperations dataMigrationOperations,
        IObjectDefinitionOperations objectDefinitionOperations,
        IDeploymentOperations deploymentOperations,
        DbType databaseType)
    {
        _executorProvider = executorProvider;
        _metadataOperations = metadataOperations;
        _dataMigrationOperations = dataMigrationOperations;
        _objectDefinitionOperations = objectDefinitionOperations;
        _deploymentOperations = deploymentOperations;
        DatabaseType = databaseType;
    }


    /// <summary>
    /// The type of database this operations instance is configured for.
    /// </summary>
    public DbType DatabaseType { get; }

    /// <summary>
    /// Delay between attempts to establish a connection when the first attempt
    /// fails with a connect-timeout. Configurable for testability.
    /// </summary>
    protected virtual TimeSpan ConnectTimeoutRetryDelay => TimeSpan.FromSeconds(5);

    /// <summary>
    /// Tests the database connection by attempting to open and close a connection.
    /// </summary>
    /// <param name="ct">Cancellation token. Honoured during the retry-back-off delay,
    /// so a connection test cancelled mid-retry surfaces as the cancellation rather
    /// than masquerading as a connectivity timeout.</param>
    /// <returns>An asynchronous task that returns a MaybeError containing null on success or an error message on failure</returns>
    public virtual async Task<MaybeError<string>> TestConnectionAsync(CancellationToken ct = default)
    {
        try
        {
            // The token is not passed here, so only the retry delay below observes cancellation; a
            // cancelled first attempt falls to the generic catch.
            return await OpenTestConnectionAsync();
        }
        catch (Exception firstException) when (ExceptionUtils.IsConnectTimeout(firstException))
        {
            // A transient connectivity blip that just expired the connect timeout usually
            // lets the second attempt succeed, so retry once before reporting failure.
            try
            {
                // Cancellation during this delay throws OperationCanceledException, which the
                // filter below lets escape instead of turning it into a failure message.
                await Task.Delay(ConnectTimeoutRetryDelay, ct);
                return await OpenTestConnectionAsync();
            }
            catch (Exception retryException) when (ExceptionUtils.IsConnectTimeout(retryException))
            {
                // Reports the timeout as having run out of both attempts, the first plus this
                // single retry.
                return MaybeError<string>.Failure(
                    ConnectionTestTimeout.Describe(retryException, attempts: 2));
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // Any non-timeout error on the retry, other than cancellation, is reported like a
                // first-attempt failure.
                return ConnectionFailure(ex);
            }
        }
        catch (Exception ex)
        {
            // Any first-attempt error that is not a connect timeout goes straight to failure with
            // no retry.
            return ConnectionFailure(ex);
        }
    }

    // Single connectivity attempt: open the test connection and verify its state.
    private async Task<MaybeError<string>> OpenTestConnectionAsync()
    {
        // Uses a fixed execution configuration of 60, independent of the retry delay.
        var connector = await _executorProvider
            .GetOrCreateConnector(GetConnectionString(), new DbExecutionConfiguration(60))
            .OpenConnectionAsync();

        // Opening without an exception is not treated as success; the connector must also report
        // the Open state.
        if (connector.State != System.Data.ConnectionState.Open)
        {
            return MaybeError<string>.Failure($"Invalid connection state {connector.State}");
        }

        return MaybeError<string>.NoError();
    }

    // Reports the driver's exception message as a "connection failed" result.
    private static MaybeError<string> ConnectionFailure(Exception ex)
    {
        // Uses the driver's own exception (the innermost DbException) because outer wrappers tend
        // to hide its reason, while below it lie socket errors whose text can say nothing (on
        // Linux a refused SQL Server connection ends in a SocketException reading "Success").
        Exception? driverException = null;
        for (var current = ex; current is not null; current = current.InnerException)
        {
            if (current is System.Data.Common.DbException) driverException = current;
        }
        var message = driverException?.Message ?? ExceptionUtils.GetInnermostExceptionMessage(ex);
        return MaybeError<string>.Failure($"An error occurred while testing the database connection: {message}");
    }

    /// <summary>
    /// Provides access to database metadata operations for retrieving schema information.
    /// </summary>
    public IMetadataOperations Metadata => _metadataOperations;

    /// <summary>
    /// Provides access to data migration operations for database-to-database data transfer.
    /// </summary>
    public IDataMigrationOperations DataMigration => _dataMigrationOperations;

    /// <summary>
    /// Provides access to object definition operations for retrieving database object DDL.
    /// </summary>
    public IObjectDefinitionOperations ObjectDefinitions => _objectDefinitionOperations;

    /// <summary>
    /// Provides access to SQL scripts deployment
    /// </summary>
    public IDeploymentOperations Deployment => _deploymentOperations;

    /// <summary>
    /// Executes a SQL query without parameters and returns the results.
    /// </summary>
    /// <param name="query">The SQL query string to execute</param>
    /// <returns>A list of rows, where each row is represented as column-name to value pairs</returns>
    public async Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query)
    {
        return await _executorProvider
            .GetOrCreateExecutorAsync(GetConnectionString())
            .ExecuteQueryAsync(query);
    }

    /// <summary>
    /// Executes a parameterized SQL query and returns the results.
    /// </summary>
    /// <param name="query">The SQL query string with parameter placeholders (e.g., @parameterName)</param>
    /// <param name="parameters">Dictionary of parameter names and their values to substitute in the query</param>
    /// <returns>A list of rows, where each row is represented as column-name to value pairs</returns>
    /// <exception cref="OperationCanceledException">Thrown when the operation is cancelled via the cancellation token</exception>
    public async Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query,
        Dictionary<string, object> parameters)
    {
        // Checks the context token before any work; the unparameterized overload makes no such
        // check.
        GetCancellationToken().ThrowIfCancellationRequested();
        return await _executorProvider
            .GetOrCreateExecutorAsync(GetConnectionString())
            .ExecuteQueryAsync(query, parameters);
    }

    /// <summary>
    /// Initializes the operations context with database connection information.
    /// Also initializes all child operators.
    /// </summary>
    /// <param name="connectionString">The database connection string</param>
    /// <param name="cancellationToken">Optional cancellation token for connection operations</param>
    public override void InitializeContext(string connectionString, CancellationToken cancellationToken = default)
    {
        // The base call runs first so this instance's own connection string and token are set
        // before the child operators receive the same values.
        base.InitializeContext(connectionString, cancellationToken);
        // Child operators keep their own context, so each must be initialized here or it will run
        // with an empty connection string.
        Metadata.InitializeContext(connectionString, cancellationToken);
        DataMigration.InitializeContext(connectionString, cancellationToken);
        ObjectDefinitions.InitializeContext(connectionString, cancellationToken);
        Deployment.InitializeContext(connectionString, cancellationToken);
    }
}
