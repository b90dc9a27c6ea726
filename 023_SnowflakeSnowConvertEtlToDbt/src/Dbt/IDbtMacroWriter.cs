using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes DBT macros to the project. This contract is shared between single-DataFlow and
/// consolidated project writers.
/// </summary>
public interface IDbtMacroWriter
{
    /// <summary>
    /// Writes the given macros to the appropriate locations within the output path.
    /// </summary>
    /// <param name="macros">The sequence of DBT macros to be written.</param>
    /// <param name="outputPath">The base directory where macros must be placed.</param>
    /// <returns>True if write succeeded (or was silently skipped due to empty input); false if a real error occurred.</returns>
    bool WriteMacros(IEnumerable<DbtMacro> macros, string outputPath);
}
