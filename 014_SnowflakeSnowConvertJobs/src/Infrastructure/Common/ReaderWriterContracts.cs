using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Reads one model of any type from a file; failures come back as a Result.
/// </summary>
public interface IReaderService
{
    Result<TModel> Read<TModel>(string fileFullPath);
}

/// <summary>
/// Writes one model of <typeparamref name="TModel"/> to a file; failures come back as a Result.
/// </summary>
public interface IWriterService<in TModel>
{
    Result Write(TModel model, string fileFullPath);
}
