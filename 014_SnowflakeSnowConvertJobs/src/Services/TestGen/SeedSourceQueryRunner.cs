// Not in the first commit: written from its caller (TestSeedOrchestrator.CreateSourceQueryRunnerAsync:
// the seeder's deployment lookups run on the source connection) and the contract it implements
// (090's ISourceQueryRunner; SsisPackageLocator turns a thrown failure into SourceQueryResult.Failed).
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.TestGen;

/// <summary>
/// Runs the seeder's parameterized lookup queries on an open source connection.
/// </summary>
public sealed class SeedSourceQueryRunner : ISourceQueryRunner
{
    private readonly ISourceDatabaseOperations operations;
    private readonly ILogger logger;

    public SeedSourceQueryRunner(ISourceDatabaseOperations operations, ILogger logger)
    {
        this.operations = operations;
        this.logger = logger;
    }

    public async Task<SourceQueryResult> QueryAsync(
        string sql,
        IReadOnlyDictionary<string, object> parameters,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        logger.LogDebug("Seed source lookup: running a query with {ParameterCount} parameter(s)", parameters?.Count ?? 0);
        var rows = await operations.ExecuteQueryAsync(
            sql,
            parameters?.ToDictionary(entry => entry.Key, entry => entry.Value) ?? new Dictionary<string, object>());
        return SourceQueryResult.Success(rows.Select(row => (IReadOnlyDictionary<string, object>)row).ToList());
    }
}
