using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Builds the JSON configuration payload for a task.
/// </summary>
public interface ITaskConfigJsonGenerator
{
    /// <summary>
    /// JSON payload for the given conversion context, or <c>null</c> when there is nothing to emit.
    /// </summary>
    string? BuildConfigJson(IOrchestrationConversionContext context);
}
