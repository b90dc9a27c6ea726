using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes DBT models to the project. This contract is shared between single-DataFlow and
/// consolidated project writers.
/// </summary>
public interface IDbtModelsWriter
{
    /// <summary>
    /// Writes the given models to the appropriate locations within the output path.
    /// </summary>
    /// <param name="models">The sequence of DBT models to be written.</param>
    /// <param name="outputPath">The base directory where models must be placed.</param>
    /// <returns>True if write succeeded (or was silently skipped due to empty input); false if a real error occurred.</returns>
    bool WriteModels(IEnumerable<IDbtModel> models, string outputPath);
    
    /// <summary>
    /// Writes the given models with a path prefix applied, used for workspace consolidation.
    /// All models are placed under a shared prefix path (e.g., ["dataflows", "contract_flows"]).
    /// </summary>
    /// <param name="models">The sequence of DBT models to be written.</param>
    /// <param name="outputPath">The base directory where models must be placed.</param>
    /// <param name="modelFolderPrefix">Path prefix to prepend to all models, e.g., ["dataflows", "contract_flows"].</param>
    /// <returns>True if write succeeded (or was silently skipped due to empty input); false if a real error occurred.</returns>
    bool WriteModels(
        IEnumerable<IDbtModel> models,
        string outputPath,
        IReadOnlyList<string> modelFolderPrefix);
}
