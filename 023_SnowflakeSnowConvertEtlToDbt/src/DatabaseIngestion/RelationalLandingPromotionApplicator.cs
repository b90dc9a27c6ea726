/*
 * Resolves landings once for the whole relational inventory, then gives each transformation the
 * single distinct landing of the objects it uses. Transformations are changed in place. Each one
 * ends with either exactly one landing or null, and none keeps an earlier value.
 */
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Stamps relational-ingestion landing destinations onto already-built
/// transformations. Downstream consumers keep reading
/// Transformation.IngestionLanding and never learn where the destination
/// came from.
///
/// This type performs no filesystem, configuration, or connector access of its
/// own. The caller injects an already-acquired relational inventory plus
/// IRelationalLandingResolver.
/// </summary>
public static class RelationalLandingPromotionApplicator
{
    public static void Apply(
        IReadOnlyList<Transformation> transformations,
        IReadOnlyList<RelationalObject> relationalObjects,
        IRelationalLandingResolver landingResolver)
    {
        ArgumentNullException.ThrowIfNull(transformations);
        ArgumentNullException.ThrowIfNull(relationalObjects);
        ArgumentNullException.ThrowIfNull(landingResolver);

        // When bulk resolution fails, for example because the configuration is invalid or not
        // applied, every transformation is cleared so no stale landing remains.
        if (!landingResolver.TryResolveLandings(relationalObjects, out var resolvedByObjectId))
        {
            foreach (var transformation in transformations)
            {
                transformation.IngestionLanding = null;
            }
            return;
        }

        foreach (var transformation in transformations)
        {
            // Distinct depends on the equality of RelationalLandingIdentity, so several objects
            // that resolve to the same landing count as one.
            var consumedLandings = relationalObjects
                .Where(relationalObject => BelongsToTransformation(relationalObject, transformation))
                .Where(relationalObject => resolvedByObjectId.ContainsKey(relationalObject.Id))
                .Select(relationalObject => resolvedByObjectId[relationalObject.Id])
                .Distinct()
                .ToList();

            // The landing is reset first. Zero landings, or two or more different ones, leave it
            // null, so an ambiguous transformation gets no landing.
            transformation.IngestionLanding = null;
            if (consumedLandings.Count == 1)
            {
                transformation.IngestionLanding = consumedLandings[0];
            }
        }
    }

    /// <summary>
    /// A usage matches when its Id contains ":" + transformation Id + ":" as an ordinal substring,
    /// or when its call-site component or instance name equals the transformation Name exactly,
    /// with case counted. Example: usage Id "pkg:T1:src" matches Id "T1" but not "T10".
    /// </summary>
    private static bool BelongsToTransformation(
        RelationalObject relationalObject,
        Transformation transformation) =>
        relationalObject.Usages.Any(usage =>
            usage.Id.Contains(":" + transformation.Id + ":", StringComparison.Ordinal) ||
            string.Equals(
                usage.CallSite.ComponentOrInstanceName,
                transformation.Name,
                StringComparison.Ordinal));
}
