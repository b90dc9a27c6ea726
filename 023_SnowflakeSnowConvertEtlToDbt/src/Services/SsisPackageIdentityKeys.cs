// Written from its callers (SsisPackageReusabilityTracker and SsisExecuteOrchestratorTaskTranslatorBase; no file of the
// first commit holds it): how an Execute Package reference and a package path become one call-count key.
using System;
using System.IO;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public static class SsisPackageIdentityKeys
{
    /// <summary>
    /// A bare package name stays as it is (a package of the caller's folder); a reference with folders is taken
    /// relative to the calling package's folder. A blank reference gives null.
    /// </summary>
    public static string ResolveReferencedPackagePath(string parentFilePath, string reference)
    {
        if (string.IsNullOrWhiteSpace(reference))
        {
            return null;
        }
        var normalized = reference.Trim().Replace('\\', '/');
        if (!HasDirectoryComponent(normalized) || Path.IsPathRooted(normalized) || string.IsNullOrEmpty(parentFilePath))
        {
            return normalized;
        }
        var parentFolder = Path.GetDirectoryName(parentFilePath.Replace('\\', '/')) ?? string.Empty;
        var combined = Path.Combine(parentFolder, normalized);
        // A rooted caller's path has its ".." segments folded, as the package paths it is compared with.
        return (Path.IsPathRooted(combined) ? Path.GetFullPath(combined) : combined).Replace('\\', '/');
    }

    /// <summary>The path with '/' separators and without its ".dtsx" extension, so "Child" and "Child.dtsx" meet.</summary>
    public static string ReusabilityKey(string packageName) => SsisNameUtilities.RemoveDtsxSuffix(packageName.Replace('\\', '/'));

    public static bool HasDirectoryComponent(string packageName) =>
        !string.IsNullOrEmpty(packageName) && packageName.Replace('\\', '/').Contains('/');
}
