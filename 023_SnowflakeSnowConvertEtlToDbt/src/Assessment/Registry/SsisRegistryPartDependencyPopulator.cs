/*
 * Adapts the SSIS registry entries to the shared RegistryPartDependencyPopulateCore, supplying the
 * SSIS log labels and a batch builder. The builder tags each entry with its lineage prefix and
 * file path and builds part dependencies from the supplied references, resolving database, schema
 * and name through the registry's tolerant lookup and name comparer. Those dependencies are then
 * turned into a part update batch covering all the entries.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

internal static class SsisRegistryPartDependencyPopulator
{
    public static void Populate(
        RegistryOperations ops,
        IList<(string File, CodeUnit Entry)> entries,
        IObjectReferenceCalculator referenceCalculator,
        ISsisCodeUnitInventory ssisInventory,
        ILogger logger)
    {
        // The second argument tells the core whether there are any entries at all; entries.Count >
        // 0 is false for an empty list.
        RegistryPartDependencyPopulateCore.Populate(
            ops,
            entries.Count > 0,
            referenceCalculator,
            logger,
            logPrefix: "[CUR-SSIS]",
            dialectLabel: "SSIS",
            buildBatch: references =>
            {
                // Each entry's lineage prefix is the DTSX root element's `DTS:ObjectName`, which may
                // differ from the file name. Folder-walk fallback covers the unparsed case.
                var entriesWithPrefix = entries
                    .Select(e => (
                        Entry: e.Entry,
                        LineagePackagePrefix: ResolvePackageLineagePrefix(ssisInventory, e.File),
                        FilePath: e.File))
                    .ToList();

                var partDependencies = SsisPartDependencyBuilder.Build(
                    entriesWithPrefix,
                    references,
                    (db, schema, name) => ops.FindExistingTolerant(db, schema, name, null),
                    ops.NameComparer);

                return SsisPartDependencyBuilder.BuildPartUpdateBatch(
                    entries.Select(e => e.Entry),
                    partDependencies);
            });
    }

    /// <summary>
    /// A package missing from the inventory gives a null ObjectName, so SsisNameUtilities has only
    /// the file path to work from.
    /// </summary>
    private static string? ResolvePackageLineagePrefix(ISsisCodeUnitInventory ssisInventory, string filePath)
    {
        var package = ssisInventory.GetPackage(filePath);
        return SsisNameUtilities.ResolvePackageLineagePrefix(package?.ObjectName, filePath);
    }
}
