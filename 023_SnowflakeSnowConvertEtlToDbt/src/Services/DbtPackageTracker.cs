/*
 * Keeps dbt packages in memory by name so conversion steps can register a package once and then
 * attach artifacts, variables and package dependencies to it. A package must be registered first:
 * each Add method returns false when the name is blank or not registered, and never creates the
 * package itself. Names are compared without regard to case, so "Core" and "core" resolve to the
 * same package.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Default implementation of IDbtPackageTracker using in-memory tracking
/// </summary>
[Export(typeof(IDbtPackageTracker))]
public class DbtPackageTracker : IDbtPackageTracker
{
    /// <summary>
    /// A concurrent map lets parallel conversions register and look up packages without an outer
    /// lock, and OrdinalIgnoreCase makes every lookup case-insensitive.
    /// </summary>
    private readonly ConcurrentDictionary<string, DbtPackage> registeredPackages = new(StringComparer.OrdinalIgnoreCase);

    /// <inheritdoc/>
    public bool RegisterPackage(string packageName, string relativeOutputPathPrefix = "")
    {
        if (string.IsNullOrWhiteSpace(packageName))
        {
            return false;
        }

        // TryAdd keeps the first registration: a second call with the same name in any case
        // returns false, and its path prefix is ignored.
        return registeredPackages.TryAdd(packageName, new DbtPackage(packageName, relativeOutputPathPrefix));
    }

    /// <inheritdoc/>
    public IEnumerable<DbtPackage> GetRegisteredPackages() => registeredPackages.Values;

    /// <inheritdoc/>
    public bool AddArtifactToPackage(string packageName, IDbtArtifact artifact)
    {
        if (string.IsNullOrWhiteSpace(packageName))
        {
            return false;
        }

        if (registeredPackages.TryGetValue(packageName, out var package))
        {
            package.AddArtifact(artifact);
            return true;
        }

        return false;
    }

    /// <inheritdoc/>
    public bool AddVariableToPackage(string packageName, EtlVariableDefinition variable)
    {
        if (string.IsNullOrWhiteSpace(packageName))
        {
            return false;
        }

        if (registeredPackages.TryGetValue(packageName, out var package))
        {
            package.AddVariable(variable);
            return true;
        }

        return false;
    }

    /// <inheritdoc/>
    public bool AddPackageDependency(string packageName, string dependencyPackageName)
    {
        // Both names must be non-blank, but only the receiving package has to be registered; the
        // dependency name is not checked against the tracker.
        if (string.IsNullOrWhiteSpace(packageName) || string.IsNullOrWhiteSpace(dependencyPackageName))
        {
            return false;
        }

        if (registeredPackages.TryGetValue(packageName, out var package))
        {
            package.AddDependency(dependencyPackageName);
            return true;
        }

        return false;
    }
}
