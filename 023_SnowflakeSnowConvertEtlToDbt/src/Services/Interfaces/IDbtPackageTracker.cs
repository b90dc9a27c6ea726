using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service for tracking DBT packages that need to be created during conversion.
/// Packages are tracked by name with dependency management and variable/artifact collection.
/// </summary>
public interface IDbtPackageTracker
{
    /// <summary>
    /// Registers a new DBT package to be created.
    /// </summary>
    /// <param name="packageName">Name of the package to register</param>
    /// <param name="relativeOutputPathPrefix">Optional prefix for relative output path (e.g., "DataStage" for dbt-datastage-mappings/DataStage/)</param>
    /// <returns>True if the package was registered, false if a package with the same name already exists</returns>
    bool RegisterPackage(string packageName, string relativeOutputPathPrefix = "");

    /// <summary>
    /// Gets all registered package names with their output path prefixes.
    /// </summary>
    /// <returns>Enumerable of registered packages</returns>
    IEnumerable<DbtPackage> GetRegisteredPackages();

    /// <summary>
    /// Adds an artifact (model or macro) to a specific package.
    /// </summary>
    /// <param name="packageName">Name of the package to add the artifact to</param>
    /// <param name="artifact">The DBT artifact to add</param>
    /// <returns>True if the artifact was added successfully, false if the package doesn't exist</returns>
    bool AddArtifactToPackage(string packageName, IDbtArtifact artifact);

    /// <summary>
    /// Adds a variable to a specific package.
    /// </summary>
    /// <param name="packageName">Name of the package to add the variable to</param>
    /// <param name="variable">The variable declaration to add</param>
    /// <returns>True if the variable was added successfully, false if the package doesn't exist</returns>
    bool AddVariableToPackage(string packageName, EtlVariableDefinition variable);

    /// <summary>
    /// Adds a dependency between two packages.
    /// </summary>
    /// <param name="packageName">Name of the package that has the dependency</param>
    /// <param name="dependencyPackageName">Name of the package that is depended upon</param>
    /// <returns>True if the dependency was added successfully, false if either package doesn't exist</returns>
    bool AddPackageDependency(string packageName, string dependencyPackageName);
}
