using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes sources.yml for the project.
/// </summary>
public interface IDbtSourceSpecWriter
{
    /// <summary>
    /// Binding and validationError both default to null.
    /// </summary>
    void WriteSourceSpec(IEnumerable<DbtSourceEntry> sources, string outputPath, DbtBindingResolution binding = null, DbtOutputBindingsValidationError validationError = null);
    /// <summary>
    /// Writes sources.yml with conditional override support (Oracle-only source overrides)
    /// </summary>
    /// <param name="overrideMetadata">Override metadata determining whether to apply overrides</param>
    /// <param name="sources">List of source entries</param>
    /// <param name="outputPath">Output path for the generated files</param>
    /// <param name="binding">The pre-validated binding resolution for converted output when not using override bindings.</param>
    void WriteOverrideSourceSpec(MappingLocationOverrideMetadata overrideMetadata, IEnumerable<DbtSourceEntry> sources, string outputPath, DbtBindingResolution binding = null);
}
