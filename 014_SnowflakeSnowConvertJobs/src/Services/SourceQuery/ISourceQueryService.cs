/*
 * Contract for running a query against a source database with given credentials; each row comes
 * back as a string-keyed dictionary of nullable values.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.SourceQuery;

public interface ISourceQueryService
{
    Task<Result<List<Dictionary<string, object?>>>> ExecuteQueryAsync(
        DbCredentials credentials,
        string query,
        CancellationToken cancellationToken
    );
}
