using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes the dbt packages specification to the project.
/// </summary>
public interface IDbtPackagesSpecWriter
{
    /// <summary>
    /// Writes the dbt packages specification to the project with package references.
    /// </summary>
    /// <param name="projectPath">The path to the dbt project.</param>
    /// <param name="packageReferences">Set of package names to include as dependencies.</param>
    /// <param name="etlBasePath">Base path for resolving relative package references.</param>
    /// <returns>True if write succeeded (or was silently skipped due to empty input); false if a real error occurred.</returns>
    bool WritePackagesSpecification(string projectPath, ISet<string> packageReferences, string etlBasePath);
}
