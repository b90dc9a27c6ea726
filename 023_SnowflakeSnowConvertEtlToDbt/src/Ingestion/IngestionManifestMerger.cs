/*
 * Combines ingestion sources into one manifest with one entry per Id. Both entry points validate
 * their input first. Sources are then grouped by ordinal Id, and each group must agree on its
 * project-level settings. Their original locations and consumers are unioned, deduplicated and
 * sorted, and the output is ordered by Id, so the same input set always gives the same manifest.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

internal static class IngestionManifestMerger
{
    /// <summary>
    /// Each manifest is validated on its own. An Id repeated inside one manifest therefore throws,
    /// while an Id present in both manifests is merged.
    /// </summary>
    internal static IngestionManifest Merge(IngestionManifest existing, IngestionManifest incoming)
    {
        IngestionManifestValidator.Validate(existing);
        IngestionManifestValidator.Validate(incoming);
        return MergeValidatedSources(existing.Sources.Concat(incoming.Sources));
    }

    internal static IngestionManifest MergeSources(IEnumerable<IngestionSource> sources)
    {
        var sourceList = sources.ToList();
        // Wrapping each source in a one-source manifest runs the per-source checks without the
        // uniqueness check, so repeated Ids in the list reach the merge. ToList keeps the input
        // from being enumerated twice.
        foreach (var source in sourceList) IngestionManifestValidator.Validate(IngestionManifest.Create([source]));
        return MergeValidatedSources(sourceList);
    }

    private static IngestionManifest MergeValidatedSources(IEnumerable<IngestionSource> sources)
    {
        // Grouping is ordinal, so "orders" and "Orders" stay separate sources.
        var ordered = sources
            .GroupBy(source => source.Id, StringComparer.Ordinal)
            .Select(MergeSourceGroup)
            .OrderBy(source => source.Id, StringComparer.Ordinal)
            .ToList();
        return IngestionManifest.Create(ordered);
    }

    private static IngestionSource MergeSourceGroup(IGrouping<string, IngestionSource> sourceGroup)
    {
        var group = sourceGroup.ToList();
        // GroupBy yields no empty groups, so group[0] exists. The first source supplies all scalar
        // fields, and EnsureCompatible throws if any later duplicate disagrees.
        var first = group[0];
        foreach (var duplicate in group.Skip(1)) EnsureCompatible(first, duplicate);
        // The with-expression replaces both lists Normalize produced with the union over the whole
        // group. For example, locations ["b","a"] and ["a"] become ["a","b"]. Consumers are
        // deduplicated by their own equality and sorted by Id, then FileFormatName.
        return Normalize(first) with
        {
            OriginalLocations = group.SelectMany(source => source.OriginalLocations)
                .Distinct(StringComparer.Ordinal)
                .OrderBy(location => location, StringComparer.Ordinal)
                .ToList(),
            Consumers = group.SelectMany(source => source.Consumers)
                .Distinct()
                .OrderBy(consumer => consumer.Id, StringComparer.Ordinal)
                .ThenBy(consumer => consumer.FileFormatName, StringComparer.Ordinal)
                .ToList(),
        };
    }

    private static IngestionSource Normalize(IngestionSource source) => source with
    {
        OriginalLocations = source.OriginalLocations.Distinct(StringComparer.Ordinal)
            .OrderBy(location => location, StringComparer.Ordinal).ToList(),
        Consumers = source.Consumers.Distinct()
            .OrderBy(consumer => consumer.Id, StringComparer.Ordinal)
            .ThenBy(consumer => consumer.FileFormatName, StringComparer.Ordinal).ToList(),
    };

    /// <summary>
    /// Locations and consumers are left out of this comparison because they are unioned. Strings
    /// are compared ordinally, so a difference only in case still counts as a conflict.
    /// </summary>
    private static void EnsureCompatible(IngestionSource existing, IngestionSource incoming)
    {
        if (existing.Technology != incoming.Technology
            || existing.IdentityScope != incoming.IdentityScope
            || !string.Equals(existing.BoundPrefix, incoming.BoundPrefix, StringComparison.Ordinal)
            || !string.Equals(existing.PackageName, incoming.PackageName, StringComparison.Ordinal)
            || !string.Equals(existing.ConnectionName, incoming.ConnectionName, StringComparison.Ordinal)
            || existing.Selection != incoming.Selection
            || existing.DestinationKeyPolicy != incoming.DestinationKeyPolicy
            || existing.SourceParameters != incoming.SourceParameters
            || existing.ResolutionState != incoming.ResolutionState
            || existing.Idempotency != incoming.Idempotency
            || !RuntimePathBindingsEqual(existing.RuntimePathBinding, incoming.RuntimePathBinding))
        {
            throw new ArgumentException($"ingestion source '{incoming.Id}' has conflicting project-level definitions.");
        }
    }

    private static bool RuntimePathBindingsEqual(IngestionRuntimePathBinding? existing, IngestionRuntimePathBinding? incoming)
    {
        // Two nulls are equal, and one null is unequal.
        if (existing is null || incoming is null) return existing is null && incoming is null;
        // Parameters are compared in order but ignoring case, so ["A","b"] matches ["a","B"] but
        // not ["b","a"].
        return string.Equals(existing.SourceExpression, incoming.SourceExpression, StringComparison.Ordinal)
            && string.Equals(existing.TargetPathTemplate, incoming.TargetPathTemplate, StringComparison.Ordinal)
            && existing.Normalization == incoming.Normalization
            && existing.Parameters.SequenceEqual(incoming.Parameters, StringComparer.OrdinalIgnoreCase);
    }
}
