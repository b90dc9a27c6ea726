/*
 * Runs a query supplied by the caller against a source database and returns the rows as a list of
 * string-keyed dictionaries. Any exception comes back as a failed Result.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.SourceQuery;

/// <summary>
/// Implementation of ISourceQueryService for executing queries on source databases.
/// </summary>
public class SourceQueryService : ISourceQueryService
{
    private readonly IDatabaseOperationsFactory _databaseOpsFactory;
    private readonly ILogger<SourceQueryService> _logger;

    public SourceQueryService(
        IDatabaseOperationsFactory databaseOpsFactory,
        ILogger<SourceQueryService> logger)
    {
        _databaseOpsFactory = databaseOpsFactory;
        _logger = logger;
    }

    public async Task<Result<List<Dictionary<string, object>>>> ExecuteQueryAsync(
        DbCredentials credentials,
        string query,
        CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogDebug("Executing query on {DbType} source database", credentials.DbType);

            // The connection string is built from the credentials on each call, and a new
            // source-operations object is created for the database type; the cancellation token
            // goes to the factory, not to the query call.
            var connectionString = await credentials.ToConnectionString();
            var sourceOps = _databaseOpsFactory.CreateSourceOperations(credentials.DbType, connectionString, cancellationToken);
            var results = await sourceOps.ExecuteQueryAsync(query);

            _logger.LogDebug("Query returned {RowCount} rows", results.Count);
            return Result<List<Dictionary<string, object>>>.Success(results);
        }
        catch (Exception ex)
        {
            // Every failure lands here, including errors while building the connection string and
            // cancellation, and comes back as the query failure code with the exception message as
            // its detail.
            _logger.LogError(ex, "Error executing query on {DbType} source database", credentials.DbType);
            return Result<List<Dictionary<string, object>>>.Failure(
                "QRY0006",
                ("error", Results.ScErrors.Query.ErrorDetail(ex.Message)));
        }
    }
}
