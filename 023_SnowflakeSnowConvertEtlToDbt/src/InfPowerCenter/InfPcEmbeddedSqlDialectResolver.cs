/*
 * Maps InfPC sources, targets and source-qualifier instances to SQL dialects. Definition lookups
 * are built first from the folder's sources and targets. The source lookup is then turned into a
 * per-instance lookup for one mapping through each SOURCE instance's transformation name. A source
 * qualifier takes its dialect from its predecessor instances in that instance lookup, and a target
 * instance reads the target definition lookup directly. Missing names, types or definitions
 * produce no entry or a null result rather than a default dialect.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Resolves the source or target dialect used by generated InfPC pre/post SQL
/// code and query overrides.
///
/// Sources and targets can connect to different platforms in one workflow.
/// The resolver reads declared database types and maps them through the ETL
/// dialect collector.
/// </summary>
public static class InfPcEmbeddedSqlDialectResolver
{
    /// <summary>
    /// Keys are source definition names. The result is the input that BuildSourceInstanceLookup
    /// expects.
    /// </summary>
    public static Dictionary<string, SourceLanguage> BuildSourceDefinitionLookup(
        InfPcFolder folder,
        IEtlDialectCollectorService dialectCollector)
    {
        return BuildLookup(
            folder.Sources,
            source => source.Name.Value.AsString(),
            source => source.DatabaseType.Value.AsString(),
            dialectCollector);
    }

    public static Dictionary<string, SourceLanguage> BuildTargetDefinitionLookup(
        InfPcFolder folder,
        IEtlDialectCollectorService dialectCollector)
    {
        return BuildLookup(
            folder.Targets,
            target => target.Name.Value.AsString(),
            target => target.DatabaseType.Value.AsString(),
            dialectCollector);
    }

    /// <summary>
    /// Keys ignore case, so "Orders" and "ORDERS" share one entry, and the later item overwrites
    /// the earlier one through the indexer. Items with an empty name or an empty database type are
    /// skipped, so they resolve to no dialect later.
    /// </summary>
    public static Dictionary<string, SourceLanguage> BuildLookup<T>(
        IEnumerable<T> items,
        Func<T, string> getName,
        Func<T, string> getDatabaseType,
        IEtlDialectCollectorService dialectCollector)
    {
        var result = new Dictionary<string, SourceLanguage>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items)
        {
            var name = getName(item);
            var databaseType = getDatabaseType(item);
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(databaseType))
            {
                result[name] = dialectCollector.MapDatabaseTypeToDialect(databaseType);
            }
        }

        return result;
    }

    public static Dictionary<string, SourceLanguage> BuildSourceInstanceLookup(
        InfPcMapping mapping,
        IReadOnlyDictionary<string, SourceLanguage> sourceDialectByDefinition)
    {
        var result = new Dictionary<string, SourceLanguage>(StringComparer.OrdinalIgnoreCase);
        foreach (var instance in mapping.Instances)
        {
            // A null Type compares unequal to "SOURCE", so instances without a type are skipped
            // along with every non-source instance.
            if (!string.Equals(instance.Type.Value?.Value.AsString(), "SOURCE", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var instanceName = instance.Name.Value.AsString();
            var transformationName = instance.TransformationName.Value?.Value.AsString();
            // An instance whose definition has no dialect in the lookup gets no entry, so its
            // qualifier may later resolve to null.
            if (string.IsNullOrEmpty(instanceName)
                || string.IsNullOrEmpty(transformationName)
                || !sourceDialectByDefinition.TryGetValue(transformationName, out var dialect))
            {
                continue;
            }

            // Instance names ignore case, so a later instance with the same name overwrites an
            // earlier one.
            result[instanceName] = dialect;
        }

        return result;
    }

    public static SourceLanguage? ResolveSourceQualifier(
        InfPcInstanceElement instance,
        IReadOnlyDictionary<string, SourceLanguage> sourceDialectByInstance,
        IPowrmartLookupService lookupService,
        ILogger? logger = null)
    {
        // Predecessors that are not source instances with a known dialect are dropped. The
        // remaining order, as returned by the lookup service, decides which dialect counts as
        // first.
        var predecessorDialects = lookupService.GetPredecessorInstances(instance)
            .Where(sourceDialectByInstance.ContainsKey)
            .Select(name => sourceDialectByInstance[name]);

        return ReduceFirstWins(instance.Name.Value.AsString(), predecessorDialects, logger);
    }

    /// <summary>
    /// Returns the first dialect, or null when the sequence is empty. For [Oracle, Teradata,
    /// Oracle] it returns Oracle and logs one warning, because two distinct dialects were seen. For
    /// [Oracle, Oracle] it returns Oracle without a warning.
    /// </summary>
    public static SourceLanguage? ReduceFirstWins(
        string sourceQualifierName,
        IEnumerable<SourceLanguage> dialects,
        ILogger? logger = null)
    {
        SourceLanguage? selectedDialect = null;
        var distinctDialects = new HashSet<SourceLanguage>();
        foreach (var dialect in dialects)
        {
            // ??= assigns only while nothing is selected, so later dialects only feed the distinct
            // count.
            selectedDialect ??= dialect;
            distinctDialects.Add(dialect);
        }

        if (distinctDialects.Count > 1 && selectedDialect.HasValue)
        {
            var chosenDialect = selectedDialect.Value;
            logger?.LogWarning(
                "SourceQualifier '{SourceQualifierName}' connected to sources with different dialects, using dialect from first source: {ChosenDialect}",
                sourceQualifierName,
                chosenDialect);
        }

        return selectedDialect;
    }

    /// <summary>
    /// Returns null when the instance has no transformation name or when the named target
    /// definition had no usable database type.
    /// </summary>
    public static SourceLanguage? ResolveTarget(
        InfPcInstanceElement targetInstance,
        IReadOnlyDictionary<string, SourceLanguage> targetDialectByDefinition)
    {
        var definitionName = targetInstance.TransformationName.Value?.Value.AsString();
        if (string.IsNullOrEmpty(definitionName))
        {
            return null;
        }

        return targetDialectByDefinition.TryGetValue(definitionName, out var dialect) ? dialect : null;
    }
}
