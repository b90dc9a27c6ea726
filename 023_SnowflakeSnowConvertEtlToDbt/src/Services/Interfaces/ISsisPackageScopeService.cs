namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Resolves whether a package is in scope of the current conversion context.
/// Different conversion runners consume different inventories (e.g. orchestrator
/// translation uses <see cref="ISsisCodeUnitInventory"/>, call resolution uses
/// <see cref="ISsisPackageReusabilityTracker"/>), so the definition of "in scope"
/// can vary between runners.
/// </summary>
public interface ISsisPackageScopeService
{
    /// <summary>
    /// Returns true when the package's metadata must be processed by the current translation pass.
    /// </summary>
    /// <param name="packageName">Case-insensitive package name identifier.</param>
    bool IsPackageInScope(string packageName);
}
