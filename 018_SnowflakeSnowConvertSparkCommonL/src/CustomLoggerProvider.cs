/*
 * Gives the same ISmaLogger for every category and ignores the name; Dispose does nothing, so
 * disposing the provider leaves that logger open.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

public sealed class CustomLoggerProvider : ILoggerProvider
{
    private readonly ISmaLogger logger;

    public CustomLoggerProvider(ISmaLogger logger)
    {
        this.logger = logger;
    }

    public ILogger CreateLogger(string categoryName)
    {
        return logger;
    }

    public void Dispose()
    {
    }
}
