using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// ETL part dependencies roll up into the package. A package's own
/// <c>dependencies.dependsOn</c> in the CUR is usually empty, but the nodes inside it
/// depend on plenty: the connections a child package opens, the tables it reads, the
/// procedures it runs. None of that shows up on the package node itself.
///
/// Every command that answers "does this use case depend on X" goes through the graph,
/// not through an individual code unit's own edges. Without this step a package read as
/// depending on nothing at all (dependencyCount 0), which reported the use case as empty
/// and muted what would break if the package changed.
///
/// <para>
/// Only code units that actually declare parts are touched. A code unit without parts is
/// returned unchanged by reference.
/// </para>
/// </summary>
internal static class EtlPartDependencyAggregator
{
    /// <summary>
    /// Returns the code units with part dependencies folded into each top-level code
    /// unit's own <c>dependencies.dependsOn</c>. Part nodes keep their own edges.
    /// </summary>
    public static IReadOnlyList<CodeUnit> Aggregate(IReadOnlyList<CodeUnit> codeUnits)
    {
        ArgumentNullException.ThrowIfNull(codeUnits);

        // Output keeps input order and length; only ETLMigrationHelper units with at least one
        // part are replaced, every other unit is the same reference.
        var aggregated = new List<CodeUnit>(codeUnits.Count);
        foreach (var codeUnit in codeUnits)
        {
            aggregated.Add(
                codeUnit.Kind != CodeUnitKind.ETLMigrationHelper
                    || codeUnit.Parts == null
                    || codeUnit.Parts.Count == 0
                    ? codeUnit
                    : WithAggregatedDependencies(codeUnit));
        }

        return aggregated;
    }

    /// <summary>
    /// Builds a new unit rather than editing the input, so the caller's list and its Dependency
    /// objects stay untouched.
    /// </summary>
    private static CodeUnit WithAggregatedDependencies(CodeUnit codeUnit)
    {
        // Keyed by id with ordinal comparison, so "A" and "a" stay separate entries and each id
        // appears once in the result.
        var byId = new Dictionary<string, Dependency>(StringComparer.Ordinal);

        var own = codeUnit.Dependencies?.DependsOn;
        if (own != null)
        {
            foreach (var dependency in own)
            {
                // The unit's own edges go in first; an own edge with a null or empty id is dropped
                // rather than kept under an empty key.
                if (!string.IsNullOrEmpty(dependency.Id))
                {
                    // Cloned because merging below mutates the stored entry, and that must not
                    // reach the input's Dependency.
                    byId[dependency.Id] = CloneDependency(dependency);
                }
            }
        }

        foreach (var part in codeUnit.Parts!)
        {
            if (part.Dependencies?.DependsOn == null)
            {
                continue;
            }

            foreach (var dependency in part.Dependencies.DependsOn)
            {
                // A part pointing back at its own package would make the package depend on itself,
                // so that edge is skipped.
                if (string.IsNullOrEmpty(dependency.Id) || dependency.Id == codeUnit.Id)
                {
                    continue;
                }

                if (byId.TryGetValue(dependency.Id, out var existing))
                {
                    // Missing wins: if any contributor marks the id missing, the merged edge is
                    // missing. Example: own false, part true gives true; two nulls give false, not
                    // null.
                    existing.IsMissing = (existing.IsMissing ?? false) || (dependency.IsMissing ?? false);
                    existing.RelationTypes = MergeRelationTypes(
                        existing.RelationTypes,
                        dependency.RelationTypes);
                }
                else
                {
                    byId[dependency.Id] = CloneDependency(dependency);
                }
            }
        }

        // Every field but Dependencies is carried over by reference, Parts included, so part nodes
        // keep their own edges.
        return new CodeUnit
        {
            SchemaVersion = codeUnit.SchemaVersion,
            IsMissing = codeUnit.IsMissing,
            InScope = codeUnit.InScope,
            Kind = codeUnit.Kind,
            Id = codeUnit.Id,
            UpdatedAt = codeUnit.UpdatedAt,
            Source = codeUnit.Source,
            Target = codeUnit.Target,
            Files = codeUnit.Files,
            CodeStatus = codeUnit.CodeStatus,
            CloudStatus = codeUnit.CloudStatus,
            Dependencies = new Dependencies { DependsOn = byId.Values.ToList() },
            Planning = codeUnit.Planning,
            Issues = codeUnit.Issues,
            Parts = codeUnit.Parts,
            Signature = codeUnit.Signature,
            Extensions = codeUnit.Extensions,
        };
    }

    private static Dependency CloneDependency(Dependency dependency) => new()
    {
        Id = dependency.Id,
        IsMissing = dependency.IsMissing,
        RelationTypes = dependency.RelationTypes == null ? null : [.. dependency.RelationTypes],
    };

    private static ICollection<string>? MergeRelationTypes(
        ICollection<string>? left,
        ICollection<string>? right)
    {
        if (left == null)
        {
            // Copied rather than returned as is, so the merged entry never shares a collection
            // with an input dependency.
            return right == null ? null : [.. right];
        }

        if (right == null)
        {
            // Safe to return as is: left always belongs to a clone made in this class.
            return left;
        }

        // Union without duplicates, ordinal. Example: {reads, calls} with {calls, opens} gives
        // three types; order follows the HashSet, not the inputs.
        var merged = new HashSet<string>(left, StringComparer.Ordinal);
        foreach (var type in right)
        {
            merged.Add(type);
        }

        return [.. merged];
    }
}
