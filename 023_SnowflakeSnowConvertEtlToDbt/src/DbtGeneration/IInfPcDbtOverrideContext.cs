using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// INF-specific DBT context providing access to override functionality.
/// This interface isolates INF override logic from SSIS translation pipeline.
/// </summary>
public interface IInfPcDbtOverrideContext
{
    /// <summary>
    /// Pass-through columns that must be carried from each transformer source pin to its consuming Aggregator.
    /// </summary>
    IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> CarryColumns { get; }

    /// <summary>
    /// Gets the location override metadata for this context.
    /// </summary>
    MappingLocationOverrideMetadata LocationOverride { get; }

    /// <summary>
    /// Informatica folder name for this mapping.
    /// </summary>
    string FolderName { get; }

    /// <summary>
    /// Gets the package prefix.
    /// </summary>
    string PackagePrefix { get; }
}
