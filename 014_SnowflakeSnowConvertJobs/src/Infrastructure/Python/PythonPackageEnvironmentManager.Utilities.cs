using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

public abstract partial class PythonPackageEnvironmentManager
{
    /// <summary>
    /// Compares a reused venv's installed version to the effective version when auto-update is
    /// off. Returns whether the venv may be reused without auto-update being off, and the held-back
    /// version when the installed one differs.
    /// </summary>
    private async Task<(bool AllowsStrictReuse, HeldBackPackageVersion? HeldBack)> CompareReusedVenvToPinAsync(string venvPath, bool noAutoUpdate)
    {
        // The version is compared only when auto-update is off. Checkouts and provisioned venvs
        // never have a held-back version.
        if (!noAutoUpdate || IsLocalPackagePath(EffectivePackageVersion) ||
            ProvisionedVenvMarker.IsPresent(_fileSystem, venvPath))
        {
            return (true, null);
        }

        var installedVersion = await GetInstalledPackageVersionAsync(GetPythonExecutablePath(venvPath));
        return string.Equals(installedVersion, EffectivePackageVersion, StringComparison.Ordinal)
            ? (true, null)
            : (false, installedVersion is null ? null : new HeldBackPackageVersion(installedVersion, EffectivePackageVersion));
    }
}
