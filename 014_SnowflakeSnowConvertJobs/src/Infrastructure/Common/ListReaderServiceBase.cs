/*
 * Abstract base for services that read a whole file into a list of models; subclasses implement
 * ReadAll and share the injected logger.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

public abstract class ListReaderServiceBase : IListReaderService
{
    protected readonly ILogger Logger;

    protected ListReaderServiceBase(ILogger logger)
    {
        Logger = logger;
    }

    public abstract Result<IReadOnlyList<TModel>> ReadAll<TModel>(
            string fileFullPath);

}
