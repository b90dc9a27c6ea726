/*
 * Builds a dependency graph from code units, configured through chained calls and then produced by
 * Build. The source is either a project path, whose units are read from the registry provider at
 * Build time, or a preloaded list. Whichever FromRegistry overload ran last wins. Build filters
 * units through the enabled exclusions, records each kept unit's dependency ids as forward edges,
 * then inverts them into reverse edges. Exclusion settings stay on the builder and apply to every
 * later Build.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Jobs.Services.GraphBuilding;

/// <summary>
/// Builds a dependency graph from a code unit registry.
/// </summary>
public sealed class RegistryGraphBuilder<TNode> : IRegistryGraphBuilder<TNode>
    where TNode : CodeUnit
{
    private readonly ICodeUnitRegistryProvider _registryProvider;
    /// <summary>
    /// At most one of these two source fields is set at a time. Each FromRegistry overload clears
    /// the other.
    /// </summary>
    private string? _projectPath;
    private IReadOnlyList<CodeUnit>? _preloadedCodeUnits;
    /// <summary>
    /// Stays null until ExcludeObjectTypes is called. Null means no unit is excluded by object
    /// type.
    /// </summary>
    private HashSet<string>? _excludeObjectTypes = null;
    private bool _excludeMissing = false;
    private bool _excludeOutOfScope = false;
    private bool _excludeNonTopLevelCodeUnits = false;

    public RegistryGraphBuilder(
        ICodeUnitRegistryProvider registryProvider
    )
    {
        _registryProvider = registryProvider ?? throw new ArgumentNullException(nameof(registryProvider));
    }

    public IRegistryGraphBuilder<TNode> FromRegistry(
        string projectPath
    )
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectPath, nameof(projectPath));
        _projectPath = projectPath;
        _preloadedCodeUnits = null;
        return this;
    }

    public IRegistryGraphBuilder<TNode> FromRegistry(
        IReadOnlyList<CodeUnit> codeUnits
    )
    {
        ArgumentNullException.ThrowIfNull(codeUnits, nameof(codeUnits));
        if (codeUnits.Count == 0)
        {
            throw new ArgumentException("Code units list cannot be empty.", nameof(codeUnits));
        }
        _preloadedCodeUnits = codeUnits;
        _projectPath = null;
        return this;
    }

    /// <summary>
    /// Types add up across calls and compare case-insensitively. Blank entries are skipped, but an
    /// array that is null or empty throws.
    /// </summary>
    public IRegistryGraphBuilder<TNode> ExcludeObjectTypes(
        params string[] objectTypes
    )
    {
        if (objectTypes == null || objectTypes.Length == 0)
        {
            throw new ArgumentException("At least one object type must be specified.", nameof(objectTypes));
        }

        _excludeObjectTypes ??= new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var t in objectTypes)
        {
            if (!string.IsNullOrWhiteSpace(t))
            {
                _excludeObjectTypes.Add(t);
            }
        }

        return this;
    }

    public IRegistryGraphBuilder<TNode> ExcludeMissing()
    {
        _excludeMissing = true;
        return this;
    }

    public IRegistryGraphBuilder<TNode> ExcludeOutOfScope()
    {
        _excludeOutOfScope = true;
        return this;
    }

    public IRegistryGraphBuilder<TNode> ExcludeNonTopLevelCodeUnits()
    {
        _excludeNonTopLevelCodeUnits = true;
        return this;
    }

    public DependencyCodeUnitsGraph<TNode> Build()
    {
        IReadOnlyList<CodeUnit> allCodeUnits;
        // A preloaded list is used as given. A project path is resolved through the provider only
        // now, so registry errors surface from Build.
        if (_preloadedCodeUnits != null)
        {
            allCodeUnits = _preloadedCodeUnits;
        }
        else
        {
            if (string.IsNullOrWhiteSpace(_projectPath))
            {
                throw new InvalidOperationException(
                    "Source not set. Call FromRegistry(projectPath) or FromRegistry(codeUnits) before Build().");
            }

            Result<IReadOnlyList<CodeUnit>> registryResult = _registryProvider.FindAll(_projectPath);
            if (!registryResult.Ok)
            {
                throw new InvalidOperationException("Failed to load registry: " + registryResult.Error?.Message);
            }
            // A successful load with null data gives an empty graph rather than an error.
            allCodeUnits = registryResult.Data
                ?? Array.Empty<CodeUnit>();
        }

        var forwardMutable = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
        var nodes = new Dictionary<string, TNode>(StringComparer.Ordinal);

        foreach (var cu in allCodeUnits)
        {
            // Units without an id cannot be keyed, so they are dropped silently, together with
            // their dependencies.
            if (string.IsNullOrEmpty(cu.Id))
            {
                continue;
            }
            if (!ShouldIncludeNode(cu))
            {
                continue;
            }
            // Nodes holds only units of type TNode, while Forward gets every kept unit whatever
            // its type. So a Forward key can have no entry in Nodes.
            if (cu is TNode typedNode)
            {
                nodes[cu.Id] = typedNode;
            }
            // If an id appears more than once, the existing edge set is kept and the edges from
            // each copy are added to it. In Nodes the last copy wins.
            if (!forwardMutable.ContainsKey(cu.Id))
            {
                forwardMutable[cu.Id] = new HashSet<string>(StringComparer.Ordinal);
            }
            var dependsOn = cu.Dependencies?.DependsOn;
            if (dependsOn != null)
            {
                foreach (var dep in dependsOn)
                {
                    if (string.IsNullOrEmpty(dep.Id))
                    {
                        continue;
                    }
                    // Edges are filtered only on the dependency's own missing flag. An edge can
                    // therefore point at an id that was excluded as a node or never listed, which
                    // leaves a target with no Forward key.
                    if (!ShouldIncludeEdge(cu.Id, dep))
                    {
                        continue;
                    }
                    // The set drops repeated dependencies. For example, A depending on B twice
                    // gives Forward[A] = {B}.
                    forwardMutable[cu.Id].Add(dep.Id);
                }
            }
        }

        return new DependencyCodeUnitsGraph<TNode>
        {
            Forward = forwardMutable.ToDictionary(
                kv => kv.Key,
                kv => (IReadOnlySet<string>)kv.Value,
                StringComparer.Ordinal
            ),
            Reverse = BuildReverse(forwardMutable),
            Nodes = nodes
        };
    }

    /// <summary>
    /// Inverts the forward edges. With A→B and C→B this gives Reverse[B] = {A, C}. Only ids that
    /// some unit depends on become keys, so a unit nobody depends on has no Reverse entry.
    /// </summary>
    private static IReadOnlyDictionary<string, IReadOnlySet<string>> BuildReverse(
        IReadOnlyDictionary<string, HashSet<string>> forward
    )
    {
        var mutable = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);

        foreach (var (fromId, dependsOn) in forward)
        {
            foreach (var depId in dependsOn)
            {
                if (!mutable.TryGetValue(depId, out var reverseDependents))
                {
                    reverseDependents = new HashSet<string>(StringComparer.Ordinal);
                    mutable[depId] = reverseDependents;
                }
                reverseDependents.Add(fromId);
            }
        }
        return mutable.ToDictionary(
            kv => kv.Key,
            kv => (IReadOnlySet<string>)kv.Value,
            StringComparer.Ordinal
        );
    }

    /// <summary>
    /// A unit is kept only if no enabled exclusion matches it. The checks are independent, so their
    /// order does not change the outcome.
    /// </summary>
    private bool ShouldIncludeNode(CodeUnit cu)
        => !IsExcludedByObjectType(cu)
           && !IsExcludedByOutOfScope(cu)
           && !IsExcludedByNonTopLevel(cu)
           && !IsExcludedByMissing(cu);

    private bool IsExcludedByObjectType(CodeUnit cu)
    {
        if (_excludeObjectTypes == null)
        {
            return false;
        }

        // Compares the enum name as text. ExcludeObjectTypes("table") drops a unit whose
        // ObjectType prints as "Table". A unit with no source or type gives an empty string, which
        // never matches because blanks are not stored.
        var objectTypeRaw = cu.Source?.ObjectType?.ToString() ?? string.Empty;
        return _excludeObjectTypes.Contains(objectTypeRaw);
    }

    private bool IsExcludedByOutOfScope(CodeUnit cu)
        => _excludeOutOfScope && cu.IsOutOfScope();

    /// <summary>
    /// Only Metadata units that are not missing are dropped here. Missing Metadata units stay
    /// unless ExcludeMissing is also on.
    /// </summary>
    private bool IsExcludedByNonTopLevel(CodeUnit cu)
        => _excludeNonTopLevelCodeUnits && cu.Source?.ObjectType == ObjectType.Metadata && !(cu.IsMissing ?? false);

    private bool IsExcludedByMissing(CodeUnit cu)
        => _excludeMissing && (cu.IsMissing ?? false);

    /// <summary>
    /// Missing dependencies are the only edge filter, and only when ExcludeMissing is on. All other
    /// edges are kept.
    /// </summary>
    private bool ShouldIncludeEdge(
        string fromId,
        Dependency dep
    )
    {
        if (_excludeMissing && (dep.IsMissing ?? false))
        {
            return false;
        }
        return true;
    }
}
