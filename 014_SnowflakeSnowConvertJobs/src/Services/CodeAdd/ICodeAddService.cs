/*
 * Entry point that adds code for a request and returns a result summary asynchronously.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public interface ICodeAddService
{
    Task<Result<CodeAddResult>> AddAsync(CodeAddRequest request, CancellationToken cancellationToken);
}
