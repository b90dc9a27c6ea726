using Microsoft.Extensions.Logging;

using Miberia.Snow.Assessment;

using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// Shared shell for the per-unit Parse-and-Assess relation/lineage phase:
/// guard, fetch ALL references (parse graph + missing — references whose platform
/// counterpart is absent in an ETL-lone root), log the missing-references diagnostic,
/// build the dialect-specific update batch, and flush it as ONE NoChecksum batch.
///
/// <para>The dialect-specific rules — which units fan out, the id-or-nothing resolve +
/// dedup — live in <c>buildBatch</c> + the shared
/// <see cref="EtlRootDependencyBuilder"/>.</para>
/// </summary>
internal static class RegistryPartDependencyPopulateCore
{
    /// <summary>
    /// <paramref name="hasUnits"/> false skips ALL work (and its log block): an empty unit
    /// list only means "no updatable units registered this run".
    /// </summary>
    public static void Populate(
        RegistryOperations ops,
        bool hasUnits,
        IObjectReferenceCalculator referenceCalculator,
        ILogger logger,
        string logPrefix,
        string dialectLabel,
        Func<IReadOnlyList<Miberia.Snow.Assessment.Reference>, List<(string Id, IDictionary<string, object?> Updates)>> buildBatch)
    {
        var registry = ops.Registry;
        if (registry == null || !hasUnits)
        {
            return;
        }

        var referenceSource = referenceCalculator.GetObjectReferences(false);
        var objectReferences = referenceSource.ToList();
        // Missing (unresolved-target) references are fetched separately and appended to
        // the object references, so the batch build sees both.
        var missingReferences = referenceCalculator.GetMissingReferences(false).ToList();
        // With no references of either kind there is nothing to write, so no empty batch is sent.
        if (objectReferences.Count == 0 && missingReferences.Count == 0)
        {
            return;
        }

        // A reference whose platform counterpart was never registered as a unit (e.g. an
        // ETL-lone repository with no platform sources) edges no other unit and surfaces
        // only as a missing dependency.
        if (ops.ExistingUnitsCacheIsEmpty && missingReferences.Count > 0)
        {
            // Definite (not a silent no-op) surface for future diagnosis: an ETL-root
            // batch where the existing-units cache is empty even though missing
            // references exist means the parse-and-assess phase either didn't run or
            // didn't persist its createdStubs — meaning all the platform-only-referenced
            // targets will emerge as Id=null + IsMissing=true.
            logger.LogWarning(
                "{LogPrefix} Existing-units cache is empty but {Count} missing references exist; SQL parse-and-assess may not have run or did not persist stubs. {Dialect}-only-referenced targets will surface with Id=null + IsMissing=true.",
                logPrefix,
                missingReferences.Count,
                dialectLabel);
        }

        // Object references come first and missing ones after, in one list, so the builder sees
        // resolved references ahead of unresolved ones.
        var allBatch = buildBatch(objectReferences.Concat(missingReferences).ToList());
        if (allBatch.Count > 0)
        {
            registry.UpdateBatch(allBatch, RegistryWriteOptions.NoChecksumOptions);
        }
    }
}
