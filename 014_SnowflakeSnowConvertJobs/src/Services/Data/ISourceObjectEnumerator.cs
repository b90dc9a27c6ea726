/*
 * Lists source tables for one qualified credentials id, returning their metadata as a
 * Result-wrapped read-only list.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data
{
    public interface ISourceObjectEnumerator
    {
        Task<Result<IReadOnlyList<ObjectMetadataDto>>> EnumerateTablesAsync(QualifiedCredentialsId qualifiedId, CancellationToken cancellationToken = default);
    }
}
