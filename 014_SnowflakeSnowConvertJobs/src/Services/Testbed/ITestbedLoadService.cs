/*
 * Contract for the testbed's source side: loading source data into a Snowflake database, reading
 * the source database clock, and checking the source connection. All three calls take a source
 * dialect, a named source connection, source database bindings and a cancellation token, and each
 * returns a Result.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Testbed;

public interface ITestbedLoadService
{
    /// <summary>
    /// Progress is reported through three separate IProgress sinks, for load, migrate and per-table
    /// results; expandFkClusters and allowExistingData are false when omitted.
    /// </summary>
    Task<Result<SourceLoadSummary>> LoadSourceAsync(
        string projectRoot,
        SourceDialect sourceDialect,
        string snowflakeConnectionId,
        string snowflakeDatabase,
        string sourceConnectionName,
        int? maxWorkers,
        bool sourceOnly,
        bool skipClear,
        ICollection<string> whereObjectNames,
        IReadOnlyDictionary<string, string> targetDatabaseBindings,
        IReadOnlyDictionary<string, string> sourceDatabaseBindings,
        IProgress<SourceLoadProgress> progress,
        IProgress<SourceMigrateResult> migrateProgress,
        IProgress<SourceLoadTableResult> tableResults,
        CancellationToken cancellationToken,
        bool expandFkClusters = false,
        bool allowExistingData = false
    );

    Task<Result<DateTime>> ReadSourceClockAsync(
        SourceDialect sourceDialect,
        string sourceConnectionName,
        IReadOnlyDictionary<string, string> sourceDatabaseBindings,
        CancellationToken cancellationToken
    );

    /// <summary>
    /// Takes the same inputs as ReadSourceClockAsync and returns a connection check instead of a
    /// timestamp.
    /// </summary>
    Task<Result<SourceConnectionCheck>> CheckSourceConnectionAsync(
        SourceDialect sourceDialect,
        string sourceConnectionName,
        IReadOnlyDictionary<string, string> sourceDatabaseBindings,
        CancellationToken cancellationToken
    );
}
