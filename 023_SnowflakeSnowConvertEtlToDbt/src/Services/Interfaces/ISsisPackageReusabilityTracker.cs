using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Reusability is decided from registered callers, both Execute Package Tasks and callers outside
/// the input folder, so all calls must be registered before IsPackageReusable is asked.
/// </summary>
public interface ISsisPackageReusabilityTracker
{
    /// <summary>
    /// Registers a package call from an Execute Package Task.
    /// </summary>
    void RegisterPackageCall(DtsxExecutePackageTaskObjectData executePackageData);

    /// <summary>
    /// Registers a package call from an Execute Package Task with explicit context.
    /// </summary>
    void RegisterPackageCall(DtsxExecutePackageTaskObjectData executePackageData, string parentFilePath);

    /// <summary>
    /// Registers a package caller outside the input folder.
    /// </summary>
    public void RegisterExternalPackageCaller(string packageName);

    /// <summary>
    /// Registers a package caller outside the input folder with explicit context.
    /// </summary>
    public void RegisterExternalPackageCaller(string packageName, string parentFilePath);

    /// <summary>
    /// Determines if a package is reusable.
    /// </summary>
    bool IsPackageReusable(string packageName);
}
