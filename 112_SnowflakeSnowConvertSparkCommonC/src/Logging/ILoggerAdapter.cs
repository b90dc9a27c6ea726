using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

/// <summary>
/// Defines a specialized interface for solving SLF4j issues.
/// </summary>
public interface ILoggerAdapter : ISmaLogger
{
    /// <summary>
    /// Initialize an scope for a specific fileId.
    /// </summary>
    /// <param name="fileId">The fileId.</param>
    /// <param name="description">The description.</param>
    public void OpenScope(string fileId, string description);

    /// <summary>
    /// Finishes the scope and flush all the messages.
    /// </summary>
    /// <param name="fileId">The fileId.</param>
    /// <param name="description">The description.</param>
    public void CloseScope(string fileId, string description);
}
