/*
 * Exposes the Snowflake target's operation groups behind ITargetDatabaseOperations and checks
 * whether a connection can be opened. The groups are deployment, cloud data migration and
 * validation, orchestrator, worker, diagnostics and source access setup. They are passed to the
 * constructor and kept unchanged. InitializeContext hands the same connection string and
 * cancellation token to the base context and then to each group, so all of them work from the same
 * connection settings. TestConnectionAsync opens one connection and closes it again, and turns
 * every failure into a MaybeError message instead of an exception.
 */
using System.Data;
using System.Data.Common;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Snowflake.DataMigrator.Core.DbExecutors;
using System.Threading;
using DbType = Snowflake.SnowConvert.Databases.Abstractions.DbType;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public class SnowflakeDatabaseOperations : OperationsContext, ITargetDatabaseOperations
{
    public SnowflakeDatabaseOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        IDeploymentOperations deployment,
        ICloudDataMigrationOperations cloudDataMigration,
        ICloudDataValidationOperations cloudDataValidation,
        ISnowflakeOrchestratorService orchestrator,
        ISnowflakeWorkerService worker,
        IDiagnosticsOperations diagnostics,
        ISourceAccessSetup sourceAccessSetup)
    {
        _executorProvider = executorProvider;
        _deployment = deployment;
        _cloudDataMigration = cloudDataMigration;
        _cloudDataValidation = cloudDataValidation;
        _orchestrator = orchestrator;
        _worker = worker;
        _diagnostics = diagnostics;
        _sourceAccessSetup = sourceAccessSetup;
    }

    public DbType DatabaseType => DbType.Snowflake;
    public IDeploymentOperations Deployment => _deployment;
    public ICloudDataMigrationOperations CloudDataMigration => _cloudDataMigration;
    public ICloudDataValidationOperations CloudDataValidation => _cloudDataValidation;
    public ISnowflakeOrchestratorService Orchestrator => _orchestrator;
    public ISnowflakeWorkerService Worker => _worker;
    public IDiagnosticsOperations Diagnostics => _diagnostics;
    public ISourceAccessSetup SourceAccessSetup => _sourceAccessSetup;
    public async Task<MaybeError<string>> TestConnectionAsync(CancellationToken ct = default)
    {
        DbConnection? connection = null;

        try
        {
            // The connector is built from the connection string supplied by the base context. The
            // connection is opened only to see whether it reaches the Open state.
            var connector = _executorProvider.GetOrCreateConnector(GetConnectionString(),
                new DbExecutionConfiguration(60, false));
            connection = await connector.OpenConnectionAsync();
            // A connection that opens without throwing but is not Open is still a failure, and the
            // message names the state it is in.
            return connection.State == ConnectionState.Open
                ? MaybeError<string>.NoError()
                : MaybeError<string>.Failure($"Invalid connection state {connection.State}");
        }
        catch (Exception ex)
        {
            // Catching every exception type means any connection problem comes back as a message.
            // When a Snowflake exception is nested inside, its error code and SQL state are
            // appended; otherwise the innermost exception's message is used alone.
            var snowflakeEx = ExceptionUtils.GetInnermostSnowflakeDbException(ex);
            var detail = snowflakeEx is not null
                ? $"{snowflakeEx.Message} " +
                  $"(Snowflake Error Code: {snowflakeEx.ErrorCode}, " +
                  $"SQL State: {snowflakeEx.SqlState})"
                : ExceptionUtils.GetInnermostExceptionMessage(ex);

            // An unreadable private key gets its own message, built by
            // SnowflakePrivateKeyUnreadable from the same detail, in place of the generic text.
            if (SnowflakePrivateKeyUnreadable.Matches(snowflakeEx))
            {
                return MaybeError<string>.Failure(SnowflakePrivateKeyUnreadable.Describe(detail));
            }

            var message = "An error occurred while testing the database connection: " + detail;
            return MaybeError<string>.Failure(message);
        }
        finally
        {
            // The connection is still null when opening threw, so there is nothing to close.
            // Otherwise it is closed and then disposed, whether the test passed or failed.
            if (connection != null)
            {
                await connection.CloseAsync();
                await connection.DisposeAsync();
            }
        }
    }

    public override void InitializeContext(
        string connectionString,
        CancellationToken cancellationToken = default)
    {
        // The base context is set up first, then each operation group receives the same string and
        // token, in the order listed.
        base.InitializeContext(connectionString, cancellationToken);
        Deployment.InitializeContext(connectionString, cancellationToken);
        CloudDataMigration.InitializeContext(connectionString, cancellationToken);
        CloudDataValidation.InitializeContext(connectionString, cancellationToken);
        Orchestrator.InitializeContext(connectionString, cancellationToken);
        Worker.InitializeContext(connectionString, cancellationToken);
        Diagnostics.InitializeContext(connectionString, cancellationToken);
        SourceAccessSetup.InitializeContext(connectionString, cancellationToken);
    }

    /// <summary>
    /// The fields are assigned only in the constructor and are exposed read-only through the
    /// properties above.
    /// </summary>
    private IExecutorProvider _executorProvider;
    private IDeploymentOperations _deployment;
    private ICloudDataMigrationOperations _cloudDataMigration;
    private ICloudDataValidationOperations _cloudDataValidation;
    private ISnowflakeOrchestratorService _orchestrator;
    private ISnowflakeWorkerService _worker;
    private IDiagnosticsOperations _diagnostics;
    private ISourceAccessSetup _sourceAccessSetup;
}
