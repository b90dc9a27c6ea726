using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Artifacts, variables and dependencies live in concurrent collections so they can be added from
/// several threads at once.
/// </summary>
public class DbtPackage
{
    /// <summary>
    /// A bag keeps no insertion order, so Artifacts may list items in any order.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentBag<IDbtArtifact> artifacts = [];
    private readonly ConcurrentDictionary<string, EtlVariableDefinition> variablesByConstantReference =
        new(StringComparer.OrdinalIgnoreCase);
    // Tracks dependency package names; only the package name is recorded here.
    private readonly ConcurrentDictionary<string, byte> dependencyPackageNames = new(StringComparer.OrdinalIgnoreCase);

    public DbtPackage(string name, string relativeOutputPathPrefix = "")
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(name);
        Name = name;
        // A null prefix is stored as empty, meaning the folder of dbt_project.yml.
        RelativeOutputPathPrefix = relativeOutputPathPrefix ?? string.Empty;
    }

    /// <summary>
    /// The dbt package name declared in <c>dbt_project.yml</c>.
    /// </summary>
    public string Name { get; }


    /// <summary>
    /// Optional output path prefix for file outputs of this package. Empty means the same folder as
    /// <c>dbt_project.yml</c>.
    /// </summary>
    public string RelativeOutputPathPrefix { get; }

    /// <summary>
    /// Returns a snapshot; later additions do not change a list already returned.
    /// </summary>
    public IReadOnlyList<IDbtArtifact> Artifacts => [.. artifacts];

    /// <summary>
    /// All dbt project variables registered while building this package, sorted by original constant
    /// reference for stable, deterministic emission.
    /// </summary>
    public IReadOnlyList<EtlVariableDefinition> Variables =>
        [.. variablesByConstantReference.Values.OrderBy(v => v.ConstantReference, StringComparer.Ordinal)];


    /// <summary>
    /// Names compare case-insensitively, so "Utils" and "utils" count as one dependency.
    /// </summary>
    public IReadOnlyCollection<string> DependencyPackageNames => [.. dependencyPackageNames.Keys];


    public void AddArtifact(IDbtArtifact artifact)
    {
        ArgumentNullException.ThrowIfNull(artifact);

        artifacts.Add(artifact);
    }

    /// <summary>
    /// Records a dependency package name. Registering the same name again has no effect.
    /// </summary>
    public void AddDependency(string dependencyPackageName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(dependencyPackageName);
        // The byte value is unused; only the key matters.
        dependencyPackageNames.TryAdd(dependencyPackageName, 0);
    }

    /// <summary>
    /// Registers a dbt project variable. Re-registration of the same constant reference is idempotent —
    /// the package store simply remembers the first value seen.
    /// </summary>
    public void AddVariable(EtlVariableDefinition variable)
    {
        ArgumentNullException.ThrowIfNull(variable);
        // The first definition wins and later ones with the same reference, in any case, are
        // dropped.
        variablesByConstantReference.TryAdd(variable.ConstantReference, variable);
    }
}
