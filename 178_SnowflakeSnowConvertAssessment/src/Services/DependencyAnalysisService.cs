/*
 * Builds a name-keyed graph that records, for each code unit, the names it depends on and the
 * names that depend on it, and then attaches those graph entries to database objects. The graph
 * can come from CSV report rows or from registry code units. Both builders also create an entry
 * for any referenced name that is not itself a listed code unit, so every name on either side of a
 * reference has a node. The expected call order is to build a graph first and then pass it to
 * EnrichWithDependencies, which looks each object up by full name and then by short name.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Databases.Core.Identifiers;

namespace Snowflake.SnowConvert.Assessment.Services;

/// <summary>
/// Builds bidirectional dependency graphs between code units by parsing
/// the <see cref="Dependencies.DependsOn"/> arrays from code unit records.
/// </summary>
public sealed class DependencyAnalysisService : IDependencyAnalysisService
{
    /// <summary>
    /// Constructs a <c>DependencyGraph</c> from CSV reports:
    /// 1. A <c>Result_CodeUnits.csv</c> file containing the code units being assessed (and all their metadata), AND
    /// 2. A <c>Result_CodeObjectReference.csv</c> file containing each pair of caller and referenced code unit (i.e. dependencies)
    /// </summary>
    /// <param name="codeUnits">A list of code units</param>
    /// <param name="objectReferences">A list of object references</param>
    /// <returns>A directory of names to DependencyInfo (bidirectional)</returns>
    public IReadOnlyDictionary<string, DependencyInfo> BuildDependencyGraphFromCsv(
        IReadOnlyList<TopLevelCodeUnitRecord> codeUnits,
        IReadOnlyList<ObjectReferenceRecord> objectReferences)
    {
        // An empty code unit list returns an empty graph even when objectReferences has rows; this
        // empty dictionary uses the default case-sensitive comparer, unlike the populated one.
        if (codeUnits.Count == 0)
        {
            return new Dictionary<string, DependencyInfo>();
        }

        // Keys are compared ignoring case, so "dbo.Orders" and "DBO.ORDERS" resolve to one node.
        var dependencies = new Dictionary<string, DependencyInfo>(StringComparer.OrdinalIgnoreCase);

        foreach (var codeUnit in codeUnits)
        {
            // Code unit ids and both reference columns go through the same RemoveBrackets call, so
            // their spellings can land on the same key.
            var name = SqlServerIdentifiers.RemoveBrackets(codeUnit.CodeUnitId);
            // When a code unit id appears twice, the first entry is kept and its lists are not
            // reset.
            if (!dependencies.ContainsKey(name))
            {
                dependencies[name] = new DependencyInfo
                {
                    DependsOn = new List<string>(),
                    DependedBy = new List<string>(),
                };
            }
        }

        if (objectReferences.Count > 0)
        {
            foreach (var reference in objectReferences)
            {
                var caller = SqlServerIdentifiers.RemoveBrackets(reference.CallerCodeUnitFullName);
                var referencedName = SqlServerIdentifiers.RemoveBrackets(reference.ReferencedElementFullName);

                // A row with a blank or "N/A" value on either side is skipped entirely, so it
                // creates no node for the other side either.
                if (string.IsNullOrWhiteSpace(caller) ||
                    caller.Equals("N/A", StringComparison.OrdinalIgnoreCase) ||
                    string.IsNullOrWhiteSpace(referencedName) ||
                    referencedName.Equals("N/A", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // A caller missing from the code unit list still gets a node, so the graph can
                // hold names outside the assessed set.
                if (!dependencies.TryGetValue(caller, out var callerInfo))
                {
                    callerInfo = new DependencyInfo
                    {
                        DependsOn = new List<string>(),
                        DependedBy = new List<string>()
                    };
                    dependencies[caller] = callerInfo;
                }

                if (!dependencies.TryGetValue(referencedName, out var referencedInfo))
                {
                    referencedInfo = new DependencyInfo
                    {
                        DependsOn = new List<string>(),
                        DependedBy = new List<string>()
                    };
                    dependencies[referencedName] = referencedInfo;
                }

                // The case-insensitive check removes repeated reference rows: two rows A→B leave
                // A.DependsOn as [B], keeping the casing seen first.
                if (!callerInfo.DependsOn.Contains(referencedName, StringComparer.OrdinalIgnoreCase))
                {
                    callerInfo.DependsOn.Add(referencedName);
                }

                if (!referencedInfo.DependedBy.Contains(caller, StringComparer.OrdinalIgnoreCase))
                {
                    referencedInfo.DependedBy.Add(caller);
                }
            }
        }

        return dependencies;
    }
    /// <summary>
    /// Constructs a <c>DependencyGraph</c> from a list of <c>CodeUnits</c>.
    /// </summary>
    /// <param name="codeUnits">List of code units</param>
    /// <returns>A directory of names to DependencyInfo (bidirectional)</returns>
    public IReadOnlyDictionary<string, DependencyInfo> BuildDependencyGraphFromCodeUnits(
        IReadOnlyList<CodeUnit> codeUnits)
    {
        // Same empty-input shortcut as the CSV builder, again with a case-sensitive empty
        // dictionary.
        if (codeUnits.Count == 0)
        {
            return new Dictionary<string, DependencyInfo>();
        }

        // Forward and reverse edges are collected in separate maps and merged at the end, because
        // targets can be seen before their own records.
        var forwardDeps = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        var reverseDeps = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        foreach (var codeUnit in codeUnits)
        {
            // A unit with an empty Id is dropped together with its whole dependency list.
            if (string.IsNullOrEmpty(codeUnit.Id))
            {
                continue;
            }

            // Records that share an Id share one forward list, so the second record's dependencies
            // are appended to the first's.
            if (!forwardDeps.TryGetValue(codeUnit.Id, out var forwardList))
            {
                forwardList = new List<string>();
                forwardDeps[codeUnit.Id] = forwardList;
            }

            if (!reverseDeps.ContainsKey(codeUnit.Id))
            {
                reverseDeps[codeUnit.Id] = new List<string>();
            }

            if (codeUnit.Dependencies?.DependsOn is not null)
            {
                foreach (var dependency in codeUnit.Dependencies.DependsOn)
                {
                    var targetId = dependency.Id;
                    if (string.IsNullOrEmpty(targetId))
                    {
                        continue;
                    }

                    // Forward entries are not deduplicated, unlike the reverse list; a unit that
                    // lists B twice ends up with DependsOn [B, B].
                    forwardList.Add(targetId);

                    // A target that never appears as a code unit still gets a reverse entry, so it
                    // shows up in the merged result.
                    if (!reverseDeps.TryGetValue(targetId, out var reverseList))
                    {
                        reverseList = new List<string>();
                        reverseDeps[targetId] = reverseList;
                    }

                    if (!reverseList.Contains(codeUnit.Id, StringComparer.OrdinalIgnoreCase))
                    {
                        reverseList.Add(codeUnit.Id);
                    }
                }
            }

        }

        var result = new Dictionary<string, DependencyInfo>(StringComparer.OrdinalIgnoreCase);

        // Include all known identifiers (both keys that appear as a source and those that appear as targets)
        foreach (var key in forwardDeps.Keys.Union(reverseDeps.Keys, StringComparer.OrdinalIgnoreCase))
        {
            // The DependencyInfo lists are the same List instances built above, not new copies.
            result[key] = new DependencyInfo
            {
                DependsOn = forwardDeps.TryGetValue(key, out var deps) ? deps : new List<string>(),
                DependedBy = reverseDeps.TryGetValue(key, out var revDeps) ? revDeps : new List<string>()
            };
        }

        return result;
    }

    /// <inheritdoc/>
    public IReadOnlyList<DatabaseObject> EnrichWithDependencies(
        IReadOnlyList<DatabaseObject> objects,
        IReadOnlyDictionary<string, DependencyInfo> dependencyGraph)
    {
        if (objects.Count == 0)
        {
            // Returns a shared empty array rather than the caller's list.
            return Array.Empty<DatabaseObject>();
        }

        if (dependencyGraph.Count == 0)
        {
            // With an empty graph the input list itself is returned, not a copy.
            return objects;
        }

        var enriched = new List<DatabaseObject>();

        foreach (var obj in objects)
        {
            DependencyInfo? deps = null;

            // The full name is tried first and the short name only as a fallback; whether the
            // match ignores case depends on the comparer of the graph that was passed in.
            if (dependencyGraph.TryGetValue(obj.FullName, out var byFullName))
            {
                deps = byFullName;
            }
            else if (dependencyGraph.TryGetValue(obj.Name, out var byName))
            {
                deps = byName;
            }

            if (deps is not null)
            {
                // The with-expression produces a new object with Dependencies replaced and leaves
                // the input object unchanged.
                enriched.Add(obj with { Dependencies = deps });
            }
            else
            {
                // Unmatched objects are kept as they are, so the output has the same length and
                // order as the input.
                enriched.Add(obj);
            }
        }

        return enriched;
    }
}
