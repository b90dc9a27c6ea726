using Snowflake.SnowConvert.SparkCommon.Contracts.Settings;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.TechnicalDiscovery;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;

/// <summary>
/// Contains the global parameters for any task.
/// </summary>
public interface ITaskParams : IExecutionParams, ICustomExecutionParams
{
    /// <summary>
    /// SMA configuration settings.
    /// </summary>
    ISmaSettings SmaSettings { get; init; }

    /// <summary>
    /// Technical discovery information gathered from the .discovery_info.yml file.
    /// </summary>
    ITechnicalDiscoveryInformation TechnicalDiscoveryInformation { get; init; }
}
