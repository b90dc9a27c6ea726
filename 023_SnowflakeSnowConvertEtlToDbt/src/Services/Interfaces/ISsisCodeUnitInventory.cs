using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Inventory of SSIS packages loaded/discovered during the conversion pipeline.
/// Tracks package metadata and executables for diagnostic and reporting purposes.
/// </summary>
// ReSharper disable once InconsistentNaming
public interface ISsisCodeUnitInventory
{
    /// <summary>
    /// Registers an SSIS package in the inventory.
    /// </summary>
    void RegisterPackage(string packagePath);

    /// <summary>
    /// Sets the object name (name attribute) for a registered package.
    /// The object name is extracted from the package's DTS:Executable element.
    /// </summary>
    void SetObjectName(string packagePath, string objectName);

    /// <summary>
    /// Adds an executable (task or container) to a registered package.
    /// Only non-root Sequence containers and non-Sequence tasks are tracked.
    /// </summary>
    void AddExecutable(string packagePath, string refId, string executableType);

    /// <summary>
    /// Gets all registered SSIS packages keyed by normalized package path.
    /// </summary>
    IReadOnlyDictionary<string, SsisPackageMetadata> GetAllPackages();

    /// <summary>
    /// Gets metadata for a specific package by path.
    /// </summary>
    SsisPackageMetadata GetPackage(string packagePath);
}
