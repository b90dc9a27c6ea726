using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Observable outcome of one attempt to read the package's connection mappings sidecar.
/// </summary>
public enum InfPcConnectionMappingsLoadStatus
{
    /// <summary>
    /// No sidecar was provided for this package.
    /// </summary>
    Omitted,

    /// <summary>
    /// The sidecar failed to parse.
    /// </summary>
    Invalid,

    /// <summary>
    /// The sidecar loaded cleanly.
    /// </summary>
    Loaded,
}

/// <summary>
/// Lookup contract for the connection mappings sidecar.
/// </summary>
public interface IInfPcConnectionMappingsLoader
{
    /// <summary>
    /// Outcome of the load attempt.
    /// </summary>
    InfPcConnectionMappingsLoadResult Result { get; }
}
