/*
 * Lists the tables of a source database. It loads the connection string for the id, builds source
 * operations for that database type, and reads the tables from their metadata. The outcome is
 * wrapped in a Result, and errors come back as failure codes instead of exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Data;

namespace Snowflake.SnowConvert.Jobs.Services;

/// <summary>
/// Enumerates every table in a source database, via its live connection.
/// </summary>
public class SourceObjectEnumerator : ISourceObjectEnumerator
{
    private readonly ICredentialsManager _credentials;
    private readonly IDatabaseOperationsFactory _dbFactory;

    public SourceObjectEnumerator(
        ICredentialsManager credentials,
        IDatabaseOperationsFactory dbFactory)
    {
        _credentials = credentials;
        _dbFactory = dbFactory;
    }

    public async Task<Result<IReadOnlyList<ObjectMetadataDto>>> EnumerateTablesAsync(
        QualifiedCredentialsId qualifiedId,
        CancellationToken cancellationToken = default)
    {
        try
        {
            var connectionString = await _credentials.LoadConnectionStringAsync(qualifiedId);
            // A missing connection gives CNX0013 with the connection id as its argument.
            if (connectionString == null)
            {
                return Result<IReadOnlyList<ObjectMetadataDto>>.Failure(
                    "CNX0013",
                    ("connectionId", qualifiedId.Id)
                );
            }

            var metadata = _dbFactory
                .CreateSourceOperations(qualifiedId.DbType, connectionString, cancellationToken)
                .Metadata;
            var tables = await metadata.GetTablesAsync();

            // ToList materializes the tables so the returned list no longer depends on the
            // enumerable.
            return Result<IReadOnlyList<ObjectMetadataDto>>.Success(tables.ToList());
        }
        catch (System.Exception ex)
        {
            // Any exception from loading, creating the operations or enumerating, a cancellation
            // one included, becomes CNX0020 with its message.
            return Result<IReadOnlyList<ObjectMetadataDto>>.Failure(
                "CNX0020",
                ex.Message
            );
        }
    }
}
