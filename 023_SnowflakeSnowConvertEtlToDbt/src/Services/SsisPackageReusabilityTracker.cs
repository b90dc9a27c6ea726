/*
 * Counts how often each SSIS package is called, either by an execute-package task or by an
 * external caller, and treats any package with at least one call as reusable. Every count is
 * stored under the key produced by SsisPackageIdentityKeys.ReusabilityKey, so registration and
 * lookup must both go through that normalization. Store writes the counts to a repository as JSON
 * under ItemName, and Restore reads them back and adds them to the counts already held in memory,
 * so a resumed run keeps earlier reusability decisions.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Text.Json;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Tracks package execution calls to detect reusable SSIS packages.
/// Packages called by other packages are reusable.
/// </summary>
[Export(typeof(ISsisPackageReusabilityTracker))]
[Export(typeof(IExternalPackageCallerRegistry))]
[Export(typeof(ILineageCheckpointState))]
public class SsisPackageReusabilityTracker : ISsisPackageReusabilityTracker, IExternalPackageCallerRegistry, ILineageCheckpointState
{
    /// <summary>
    /// Store identity under <see cref="LineageCheckpoint.Folder"/>. The call counts are source-derived and persisted
    /// across the lineage boundary so a resumed run preserves caller reusability decisions.
    /// </summary>
    public const string ItemName = "Lineage/SsisPackageCalls";

    /// <summary>
    /// Maps reusability keys, not raw package names, to their call statistics, and is safe for
    /// concurrent registration.
    /// </summary>
    private readonly ConcurrentDictionary<string, PackageCallStatistics> packageCalls;

    public SsisPackageReusabilityTracker()
    {
        packageCalls = new ConcurrentDictionary<string, PackageCallStatistics>(StringComparer.OrdinalIgnoreCase);
    }

    public void RegisterPackageCall(DtsxExecutePackageTaskObjectData executePackageData)
    {
        // Delegates with an empty parent path, so the reference is resolved without a calling
        // package's location.
        RegisterPackageCall(executePackageData, string.Empty);
    }

    public void RegisterPackageCall(DtsxExecutePackageTaskObjectData executePackageData, string parentFilePath)
    {
        // A task with no package name gives a null reference. Whatever path the resolver returns
        // is then checked by IncrementCallCount, which drops blank ones.
        var reference = executePackageData.PackageName.Value?.Value.AsString();
        var packagePath = SsisPackageIdentityKeys.ResolveReferencedPackagePath(parentFilePath, reference);
        IncrementCallCount(packagePath);
    }

    public void RegisterExternalPackageCaller(string packageName)
    {
        // The name is counted as given, without resolving it against a parent path.
        IncrementCallCount(packageName);
    }

    public void RegisterExternalPackageCaller(string packageName, string parentFilePath)
    {
        var packagePath = SsisPackageIdentityKeys.ResolveReferencedPackagePath(parentFilePath, packageName);
        IncrementCallCount(packagePath);
    }

    public bool IsPackageReusable(string packageName)
    {
        // Blank names are never reusable.
        if (string.IsNullOrWhiteSpace(packageName))
            return false;

        var reusabilityKey = SsisPackageIdentityKeys.ReusabilityKey(packageName);
        if (HasCalls(reusabilityKey))
            return true;

        // Fall back to the basename when the name carries a directory component.
        if (!SsisPackageIdentityKeys.HasDirectoryComponent(packageName))
            return false;
        // A name such as a folder plus a file is retried with only its file name, so a call
        // recorded under the bare name still makes the package reusable.
        var basenameKey = SsisPackageIdentityKeys.ReusabilityKey(Path.GetFileName(packageName));
        return HasCalls(basenameKey);
    }

    /// <summary>
    /// Only CallCount is persisted, as a JSON object that maps each reusability key to its count.
    /// </summary>
    public void Store(Repository repository)
    {
        // Counts are keyed by the normalized reusability key, which keeps the
        // same-package match case-insensitive across runs (restored into a
        // fresh OrdinalIgnoreCase dictionary).
        repository.Store(
            ItemName,
            JsonSerializer.Serialize(
                packageCalls.ToDictionary(call => call.Key, call => call.Value.CallCount)));
    }

    public void Restore(Repository repository)
    {
        // When nothing was stored, the in-memory counts are left as they are.
        if (!LineageCheckpoint.TryRetrieve<string>(repository, ItemName, out var serialized))
            return;

        var callCounts = JsonSerializer.Deserialize<Dictionary<string, int>>(serialized);
        if (callCounts == null)
            return;

        foreach (var (packageName, count) in callCounts)
        {
            packageCalls.AddOrUpdate(
                packageName,
                _ => new PackageCallStatistics { CallCount = count },
                (_, existing) =>
                {
                    // Restored counts are added, not assigned. For example, 2 calls registered in
                    // this run plus 3 stored gives 5.
                    existing.CallCount += count;
                    return existing;
                });
        }
    }

    private void IncrementCallCount(string packageName)
    {
        if (string.IsNullOrWhiteSpace(packageName))
            return;

        var reusabilityKey = SsisPackageIdentityKeys.ReusabilityKey(packageName);
        // The first call for a key creates statistics with a count of 1, and each later call
        // increments that same object.
        packageCalls.AddOrUpdate(
            reusabilityKey,
            _ => new PackageCallStatistics { CallCount = 1 },
            (_, existing) =>
            {
                existing.CallCount++;
                return existing;
            });
    }

    private bool HasCalls(string key)
    {
        // A key counts only when its stored count is at least 1, so a restored count of 0 does not
        // make a package reusable.
        return packageCalls.TryGetValue(key, out var stats) && stats.CallCount >= 1;
    }
}
