using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;

/// <summary>
/// Reads a file (for example a CSV report) into a list of models; failures come back as a Result.
/// </summary>
public interface IListReaderService
{
    Result<IReadOnlyList<TModel>> ReadAll<TModel>(string fileFullPath);
}
