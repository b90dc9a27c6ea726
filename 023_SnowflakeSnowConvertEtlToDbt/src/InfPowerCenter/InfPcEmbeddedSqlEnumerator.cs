/*
 * Walks a parsed PowerCenter unit repository by repository, folder by folder, mapping by mapping
 * and instance by instance, and lazily yields the embedded SQL fragments found for each instance.
 * Dialect lookups for source and target definitions are built once per folder. Instance-name maps,
 * mapping variable defaults and the lookup service are built once per mapping and shared by every
 * instance context of that mapping. Each instance goes to the first matching
 * IInfPcEmbeddedSqlSource, and mapping variables are substituted in every fragment before it is
 * yielded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

internal static class InfPcEmbeddedSqlEnumerator
{
    /// <summary>
    /// Nothing runs until the result is enumerated, and a caller that stops early never visits the
    /// remaining folders and mappings; a null Unit yields an empty sequence.
    /// </summary>
    internal static IEnumerable<EmbeddedSqlFragment> Enumerate(
        InfPcSource source,
        IEtlDialectCollectorService dialectCollector,
        IPowrmartLookupServiceFactory lookupServiceFactory,
        IEnumerable<IInfPcEmbeddedSqlSource> sources,
        bool isParseAndAssess,
        IInfPcMigrationRegistry? migrationRegistry = null,
        ILogger? logger = null,
        IReadOnlyDictionary<string, (string DatabaseName, string SchemaName)>? connectionMappings = null)
    {
        var pc = source.Unit;
        if (pc is null) yield break;

        foreach (var repository in pc.Repositories)
        {
            var repositoryName = repository.Name.GetName();

            foreach (var folder in repository.Folders)
            {
                var folderName = folder.Name.Value.AsString();

                // Source dialects resolved per definition here are narrowed to each mapping's
                // instances below, so the folder is scanned once rather than once per mapping.
                var sourceDialectByDefinition = InfPcEmbeddedSqlDialectResolver.BuildSourceDefinitionLookup(
                    folder, dialectCollector);
                // Target-side extraction overrides (PreSQL/PostSQL/UpdateOverride) are
                // keyed off the destination table's connection, not the source's.
                // Resolved once per folder and reused across all mappings.
                var targetDialectByDefinition = InfPcEmbeddedSqlDialectResolver.BuildTargetDefinitionLookup(
                    folder, dialectCollector);

                foreach (var mapping in folder.Mappings)
                {
                    var sourceDialectByInstance = InfPcEmbeddedSqlDialectResolver.BuildSourceInstanceLookup(
                        mapping, sourceDialectByDefinition);

                    var instancesByName = BuildInstancesByName(mapping);
                    var sourceInstancesByName = InfPcSessionOverrideLineage.BuildSourceInstancesByName(mapping);

                    // Defaults are computed with every folder of the repository in view, not just
                    // this one, and are applied to each fragment this mapping yields below.
                    var mappingVariableDefaults = InfPcEmbeddedSqlVariableNormalizer.BuildMappingVariableDefaults(
                        mapping, folder, repository.Folders);

                    var lookupService = lookupServiceFactory.Create(mapping, folder, Array.Empty<InformaticaSharedFolderContents>());

                    foreach (var instance in mapping.Instances)
                    {
                        // The context carries the per-folder and per-mapping lookups built above,
                        // so they are shared across the mapping's instances instead of being
                        // rebuilt for each one.
                        var context = new InfPcEmbeddedSqlSourceContext(
                            instance,
                            folderName,
                            mapping.Name.Value.AsString(),
                            folder,
                            sourceDialectByInstance,
                            targetDialectByDefinition,
                            instancesByName,
                            sourceInstancesByName,
                            lookupService,
                            isParseAndAssess,
                            migrationRegistry,
                            repositoryName,
                            logger,
                            connectionMappings);

                        foreach (var fragment in EnumerateFromSources(context, sources))
                        {
                            yield return InfPcEmbeddedSqlVariableNormalizer.Substitute(fragment, mappingVariableDefaults);
                        }
                    }
                }
            }
        }
    }

    internal static IEnumerable<EmbeddedSqlFragment> EnumerateFromSources(
        InfPcEmbeddedSqlSourceContext context,
        IEnumerable<IInfPcEmbeddedSqlSource> sources)
    {
        // OrderBy is stable, so sources with equal Order keep their injected order; only the
        // lowest-ordered source whose CanRead accepts the instance is used. Example: two sources
        // with Order 20 and 10 that both accept an instance, and only the Order 10 one enumerates
        // it.
        var source = sources
            .OrderBy(candidate => candidate.Order)
            .FirstOrDefault(candidate => candidate.CanRead(context.Instance));

        // With no matching source the instance contributes no fragments rather than failing.
        return source?.Enumerate(context) ?? Array.Empty<EmbeddedSqlFragment>();
    }

    internal static Dictionary<string, InfPcInstanceElement> BuildInstancesByName(InfPcMapping mapping)
    {
        // Keys compare case-insensitively, so "SQ_Orders" and "sq_orders" collide, and the indexer
        // assignment lets the later instance replace the earlier instead of throwing as Add would.
        // Instances with null or empty names are left out.
        var result = new Dictionary<string, InfPcInstanceElement>(StringComparer.OrdinalIgnoreCase);
        foreach (var instance in mapping.Instances)
        {
            var name = instance.Name.Value.AsString();
            if (string.IsNullOrEmpty(name)) continue;
            result[name] = instance;
        }

        return result;
    }

    /// <summary>
    /// These wrappers forward unchanged to the helper classes and add no behaviour of their own.
    /// </summary>
    internal static string? ComposeSourceOverrideFullName(InfPcSourceElement source, string? ownerOverride, string? tableOverride)
        => InfPcEmbeddedSqlNameResolver.ComposeSourceOverrideFullName(source, ownerOverride, tableOverride);

    internal static SourceLanguage? ReduceFirstWinsDialect(
        string? sourceQualifierName,
        IEnumerable<SourceLanguage> dialects,
        ILogger? logger = null)
        => InfPcEmbeddedSqlDialectResolver.ReduceFirstWins(sourceQualifierName, dialects, logger);

    internal static IEnumerable<InfPcRecordedSession> EnumerateSessionsForMapping(
        InfPcFolder folder,
        string mappingName,
        IInfPcMigrationRegistry? migrationRegistry,
        string? repositoryName)
        => InfPcEmbeddedSqlSessionResolver.EnumerateSessionsForMapping(
            folder,
            mappingName,
            migrationRegistry,
            repositoryName);

    internal static Dictionary<string, string> BuildMappingVariableDefaults(
        InfPcMapping mapping,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders)
        => InfPcEmbeddedSqlVariableNormalizer.BuildMappingVariableDefaults(mapping, folder, allFolders);

    internal static EmbeddedSqlFragment SubstituteMappingVariables(
        EmbeddedSqlFragment fragment,
        IReadOnlyDictionary<string, string>? mappingVariableDefaults)
        => InfPcEmbeddedSqlVariableNormalizer.Substitute(fragment, mappingVariableDefaults);
}
