using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using static Snowflake.SnowConvert.Dsx.AST.DsxExtensions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator for the DataStage PxFilter stage. Each Where clause in the stage properties is
/// followed by the numeric index of the output link it routes to; output link names resolve by
/// their position in OutputPins.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxFilterStageConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    private const string PxFilterStageType = "PxFilter";

    // Type label for link columns whose SqlType code has no mapped Snowflake type, or whose type is not known.
    private const string UnknownColumnType = "UNKNOWN";

    /// <summary>
    /// Matches field marks written as a backslash, then a parenthesised number, such as "\(2)"; the
    /// blob is split on them into keyword and value segments.
    /// </summary>
    private static readonly Regex FieldMarkRegex = new(@"\\\([0-9]+\)", RegexOptions.Compiled);

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // The type test runs first, so the routing decode and its cache entry are only built for
        // filter stages.
        return PxFilterStageType.Equals(pipelineElement.Definition.Property("StageType"), StringComparison.OrdinalIgnoreCase)
            && IsSupportedFilter(pipelineElement.Definition, context);
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var transformation = new DsxFilterTransformation();
        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);

        // Shares the cached decode made by IsApplicable, so the routing that passed the support
        // check is the one written to the transformation.
        var (routing, predicateContext) = DecodeRoutingWithContextCached(source.Definition, context);
        transformation.WherePredicate = routing.PrimaryPredicate;
        transformation.PrimaryLinkName = routing.PrimaryLinkName;
        transformation.AdditionalRoutes = routing.AdditionalRoutes;
        transformation.RejectLinkName = routing.RejectLinkName;
        transformation.PredicateContext = predicateContext;
        return transformation;
    }

    /// <summary>
    /// Like DecodeRouting, but additionally collects what the predicate guard needs: the
    /// column-name → Snowflake-type map, the job's declared parameter names and the referenced
    /// parameters whose default does not resolve.
    /// </summary>
    private static (DecodedRouting Routing, DsxFilterPredicateContext Context) DecodeRoutingWithContext(
        DsxRecord source, DsxProjectorContext context)
    {
        var routing = DecodeRouting(source, context);
        // Copied into a new case-insensitive dictionary so lookups ignore column-name case.
        var columnTypes = new Dictionary<string, string>(CollectColumnTypes(source, context), StringComparer.OrdinalIgnoreCase);
        var unresolved = FindUnresolvedParameters(routing, context.Job);
        return (routing, new DsxFilterPredicateContext(columnTypes, CollectDeclaredParameterNames(context.Job), unresolved));
    }

    /// <summary>
    /// Names of the job's own declared parameters, read from the ROOT record's Parameters section.
    /// Parameters with ParamType 13 are left out.
    /// </summary>
    private static IReadOnlyCollection<string> CollectDeclaredParameterNames(DsxJob job)
    {
        var declared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var rootRecord = job.Content.OfType<DsxRecord>()
            .FirstOrDefault(record => record.Property("Identifier")?.Equals("ROOT") ?? false);
        if (rootRecord is null)
        {
            return declared;
        }

        foreach (var parameter in rootRecord.Section("Parameters", "CParameters"))
        {
            var name = parameter.Property("Name");
            // A missing ParamType never equals "13", so such parameters are counted as declared.
            if (!string.IsNullOrEmpty(name) && parameter.Property("ParamType") != "13")
            {
                declared.Add(name);
            }
        }

        return declared;
    }

    /// <summary>
    /// Parameter tokens referenced by the predicates whose Default does not resolve through
    /// DsxJobParameterResolver, so they can be reported instead of being emitted as placeholder
    /// literals.
    /// </summary>
    private static IReadOnlyCollection<string> FindUnresolvedParameters(DecodedRouting routing, DsxJob job)
    {
        var referenced = DsxJobParameterResolver.ExtractTokenNames(routing.PrimaryPredicate)
            .Concat(routing.AdditionalRoutes.SelectMany(route => DsxJobParameterResolver.ExtractTokenNames(route.Predicate)))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        // Skips building the parameter-set registry when no predicate references a parameter.
        if (referenced.Count == 0)
        {
            return Array.Empty<string>();
        }

        var parameterSets = DsxJobParameterResolver.BuildParameterSetRegistry([job]);
        return referenced
            .Where(name => DsxJobParameterResolver.ResolveDefault(name, job, parameterSets) is null)
            .ToList();
    }

    /// <summary>
    /// Snowflake type label per column name across the stage's input partner pins and its primary
    /// output pin.
    /// </summary>
    private static IReadOnlyDictionary<string, string> CollectColumnTypes(DsxRecord source, DsxProjectorContext context)
    {
        var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var jobRecords = context.JobRecordIndex;
        // Compact stages keep their link list in F10 instead of InputPins and OutputPins, so only
        // the primary link's columns are known and all are typed UnknownColumnType.
        if (DsxCompactLinkRefs.IsCompactStage(source))
        {
            var compactPinIds = DsxCompactLinkRefs.Split(source.Property("F10"));
            if (compactPinIds.Length == 0)
            {
                return types;
            }
            // The primary link's pin lists its column names in F21; their types are unknown.
            foreach (var columnName in DsxCompactLinkRefs.Split(jobRecords.GetValueOrDefault(DsxCompactLinkRefs.PinIdOf(compactPinIds[0]))?.Property("F21")))
            {
                types[columnName] = UnknownColumnType;
            }
            return types;
        }

        // Input partners are read first and the primary output last, so an output column's type
        // replaces an input column's of the same name.
        foreach (var pinId in (source.Property("InputPins") ?? string.Empty)
            .Split('|', StringSplitOptions.RemoveEmptyEntries))
        {
            var partnerPinId = jobRecords.GetValueOrDefault(pinId)?.Property("Partner");
            if (!string.IsNullOrWhiteSpace(partnerPinId))
            {
                CollectColumnTypesForPins(jobRecords, partnerPinId, types);
            }
        }

        var primaryPinId = (source.Property("OutputPins") ?? string.Empty)
            .Split('|', StringSplitOptions.RemoveEmptyEntries)
            .FirstOrDefault();
        if (primaryPinId is not null)
        {
            CollectColumnTypesForPins(jobRecords, primaryPinId, types);
        }

        return types;
    }

    private static void CollectColumnTypesForPins(
        IReadOnlyDictionary<string, DsxRecord> jobRecords,
        string pinsProperty,
        Dictionary<string, string> types)
    {
        // Every '|'-separated id is tried, and ids missing from the index, including empty ones,
        // are skipped.
        foreach (var pinId in pinsProperty?.Split('|') ?? [])
        {
            if (!jobRecords.TryGetValue(pinId, out var pinRecord))
            {
                continue;
            }

            foreach (var columnRecord in pinRecord.Content.OfType<DsxSubRecord>())
            {
                var sqlType = columnRecord.Property("SqlType");
                // Sub-records without a SqlType are not columns and are skipped.
                if (sqlType is null)
                {
                    continue;
                }

                // Unnamed columns share the key "NO_NAME", so the last one read wins.
                var columnName = columnRecord.Property("Name") ?? "NO_NAME";
                types[columnName] = ResolveSnowflakeType(sqlType);
            }
        }
    }

    /// <summary>
    /// Maps the DataStage 'SqlType' code to a Snowflake type name: text codes to VARCHAR,
    /// exact-numeric codes to NUMBER, approximate-numeric codes to FLOAT, temporal codes to the
    /// matching temporal type. Any other code resolves to UnknownColumnType.
    /// </summary>
    private static string ResolveSnowflakeType(string sqlTypeCode) => sqlTypeCode switch
    {
        // SQL_WCHAR / SQL_VARCHAR / SQL_WVARCHAR / SQL_LONGVARCHAR / SQL_WLONGVARCHAR / SQL_CHAR
        "-8" or "12" or "-9" or "-1" or "-10" or "1" => "VARCHAR",

        // SQL_TINYINT / SQL_BIGINT / SQL_NUMERIC / SQL_DECIMAL / SQL_INTEGER / SQL_SMALLINT
        "-6" or "-5" or "2" or "3" or "4" or "5" => "NUMBER",

        // SQL_FLOAT / SQL_REAL / SQL_DOUBLE
        "6" or "7" or "8" => "FLOAT",

        // SQL_DATE / SQL_TIME / SQL_TIMESTAMP
        "9" or "91" => "DATE",
        "10" or "92" => "TIME",
        "11" or "93" => "TIMESTAMP_NTZ",

        _ => UnknownColumnType,
    };

    /// <summary>
    /// A filter is supported only when we can decode each output pin's predicate and every
    /// predicate passes the guard. Anything else stays an EWI instead of emitting altered logic.
    /// </summary>
    private static bool IsSupportedFilter(DsxRecord source, DsxProjectorContext context)
    {
        var (routing, predicateContext) = DecodeRoutingWithContextCached(source, context);
        // Multi-driver filters that send each row only to its first matching output are not supported.
        if (routing.AdditionalRoutes.Count > 0 && !string.IsNullOrWhiteSpace(ExtractPropertyValue(source, "first")))
        {
            return false;
        }
        // A reject link alongside no predicate on any route cannot be translated, so the stage is
        // left unsupported.
        if (!string.IsNullOrEmpty(routing.RejectLinkName)
            && string.IsNullOrWhiteSpace(routing.PrimaryPredicate)
            && routing.AdditionalRoutes.All(route => string.IsNullOrWhiteSpace(route.Predicate)))
        {
            return false;
        }

        // Every route must pass the guard; one untranslatable predicate rejects the whole stage
        // rather than emitting a partial filter.
        return DsxFilterPredicate.IsSupported(routing.PrimaryPredicate, predicateContext)
            && routing.AdditionalRoutes.All(route => DsxFilterPredicate.IsSupported(route.Predicate, predicateContext));
    }

    /// <summary>
    /// Decodes where each Where clause routes rows: each is followed by the numeric output pin
    /// index it routes to. Target 0 is the primary driver; any other target is an additional
    /// driver named by the output link at that index. When no routes decode, fall back to the
    /// OutputPins order and each pin's own Where property.
    /// </summary>
    private static DecodedRouting DecodeRouting(DsxRecord source, DsxProjectorContext context)
    {
        var routes = DecodeRoutes(source);
        // No decoded route means no Where blob or no usable where/target pair, so routing falls
        // back to the pins' own where properties, with no reject link.
        if (routes.Count == 0)
        {
            return DecodeRoutingFromOutputPins(source, context);
        }

        var outputLinkNames = OrderedOutputLinkNames(source, context);
        var additional = new List<DsxFilterRoute>();
        foreach (var route in routes)
        {
            // Routes to index 0 are the primary driver, and indexes past the end of the output
            // link list have no link to name, so both are kept out of the additional routes.
            if (route.TargetIndex != 0 && route.TargetIndex < outputLinkNames.Count)
            {
                additional.Add(new DsxFilterRoute(outputLinkNames[route.TargetIndex], route.Predicate));
            }
        }

        return new DecodedRouting(
            outputLinkNames.Count > 0 ? outputLinkNames[0] : string.Empty,
            routes.FirstOrDefault(route => route.TargetIndex == 0)?.Predicate ?? string.Empty,
            additional,
            ResolveRejectLinkName(source, routes, outputLinkNames));
    }

    /// <summary>
    /// Fallback when no Where blob decodes: the first output pin is the primary link and every
    /// later pin's own 'where' property supplies its predicate. Later pins with a blank or missing
    /// predicate are skipped.
    /// </summary>
    private static DecodedRouting DecodeRoutingFromOutputPins(DsxRecord source, DsxProjectorContext context)
    {
        var jobRecords = context.JobRecordIndex;
        var outputPinIds = (source.Property("OutputPins") ?? string.Empty)
            .Split('|', StringSplitOptions.RemoveEmptyEntries);

        var primaryLinkName = string.Empty;
        var primaryPredicate = string.Empty;
        var additional = new List<DsxFilterRoute>();
        for (var index = 0; index < outputPinIds.Length; index++)
        {
            var pin = jobRecords.GetValueOrDefault(outputPinIds[index]);
            var predicate = ExtractOutputPinWhere(pin);
            var linkName = pin?.Property("Name") ?? outputPinIds[index];
            if (index == 0)
            {
                primaryLinkName = linkName;
                // The primary link keeps an empty predicate when its pin has none, meaning it
                // passes every row.
                primaryPredicate = predicate ?? string.Empty;
                continue;
            }

            if (!string.IsNullOrWhiteSpace(predicate))
            {
                additional.Add(new DsxFilterRoute(linkName, predicate));
            }
        }

        return new DecodedRouting(primaryLinkName, primaryPredicate, additional, string.Empty);
    }

    /// <summary>
    /// Reads a pin's own 'where' property value, or null when the pin or the property is missing.
    /// </summary>
    private static string ExtractOutputPinWhere(DsxRecord pin)
    {
        if (pin is null)
        {
            return null;
        }

        foreach (var property in pin.Content.OfType<DsxSubRecord>())
        {
            if (string.Equals(property.Property("Name"), "where", StringComparison.OrdinalIgnoreCase))
            {
                return property.Property("Value");
            }
        }

        return null;
    }

    /// <summary>
    /// Output link names in OutputPins-list order, read from each pin's own record name.
    /// </summary>
    private static IReadOnlyList<string> OrderedOutputLinkNames(DsxRecord source, DsxProjectorContext context)
    {
        if (DsxCompactLinkRefs.IsCompactStage(source))
        {
            // The compact link list (F10) is in output-pin order and carries each link's name.
            return DsxCompactLinkRefs.Split(source.Property("F10"))
                .Select(DsxCompactLinkRefs.LinkNameOf)
                .ToArray();
        }

        var jobRecords = context.JobRecordIndex;
        var names = new List<string>();
        foreach (var outputPinId in source.Property("OutputPins")?.Split('|') ?? [])
        {
            // Unlike the fallback decode, empty entries are kept in the split, so an empty id
            // still takes a slot and indexes stay aligned with the raw OutputPins list.
            var pin = jobRecords.GetValueOrDefault(outputPinId);
            // Unresolvable pin: fall back to its id so positions stay aligned with OutputPins.
            names.Add(pin?.Property("Name") ?? outputPinId);
        }

        return names;
    }

    /// <summary>
    /// When the stage's 'reject' property is set, the reject link is the first output link that no
    /// decoded route targets.
    /// </summary>
    private static string ResolveRejectLinkName(DsxRecord source, IReadOnlyList<DecodedRoute> routes, IReadOnlyList<string> outputLinkNames)
    {
        if (string.IsNullOrWhiteSpace(ExtractPropertyValue(source, "reject")))
        {
            return string.Empty;
        }

        // Duplicate targets collapse here, so a link is the reject link only if no route names its
        // index at all.
        var targeted = routes.Select(route => route.TargetIndex).ToHashSet();
        for (var index = 0; index < outputLinkNames.Count; index++)
        {
            // Example: routes targeting 0 and 2 over links A, B, C give B as the reject link; if
            // every index is targeted there is none.
            if (!targeted.Contains(index))
            {
                return outputLinkNames[index];
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads a named value from the Mapping/Properties pair (F13 names, F14 values, separated by
    /// '\V'). When no such pair exists the value may arrive as one SubRecord per property.
    /// </summary>
    private static string ExtractPropertyValue(DsxRecord source, string propertyName)
    {
        var properties = source.Property("F14");
        if (!string.IsNullOrEmpty(properties))
        {
            var names = (source.Property("F13") ?? string.Empty).Split("\\V");
            var values = properties.Split("\\V");
            var index = Array.FindIndex(names, name => string.Equals(name.Trim(), propertyName, StringComparison.OrdinalIgnoreCase));
            // Names and values pair by position; a name beyond the end of the values gives an
            // empty string.
            return index >= 0 && index < values.Length ? values[index] : string.Empty;
        }

        // Only reached when F14 is empty; a set F14 without a matching name never falls back to
        // the sub-records.
        foreach (var property in source.Content.OfType<DsxSubRecord>())
        {
            if (string.Equals(property.Property("Name"), propertyName, StringComparison.OrdinalIgnoreCase))
            {
                return property.Property("Value") ?? string.Empty;
            }
        }

        return string.Empty;
    }

    private void FillColumns(DsxRecord source, DsxFilterTransformation transformation, DsxProjectorContext context)
    {
        if (DsxCompactLinkRefs.IsCompactStage(source))
        {
            FillColumnsCompact(source, transformation, context);
            return;
        }

        var jobRecords = context.JobRecordIndex;
        FillColumnsForPins(jobRecords, source.Property("InputPins"), transformation.InputColumns, transformation.Columns);

        FillNamedPrimaryOutputColumns(jobRecords, source, transformation);
        // The upstream fallback only runs when the primary output pin gave no columns.
        if (transformation.OutputColumns.Count == 0)
        {
            FillPassthroughColumnsFromUpstream(jobRecords, source, transformation);
        }
    }

    /// <summary>
    /// Filter pins do not always carry their own column definitions. When the primary output pin
    /// has none, the columns are taken from the first upstream partner pin of an input link that
    /// does.
    /// </summary>
    private static void FillPassthroughColumnsFromUpstream(IReadOnlyDictionary<string, DsxRecord> jobRecords, DsxRecord source, DsxFilterTransformation transformation)
    {
        foreach (var inputPinId in (source.Property("InputPins") ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries))
        {
            var upstreamOutputPinId = jobRecords.GetValueOrDefault(inputPinId)?.Property("Partner");
            if (string.IsNullOrWhiteSpace(upstreamOutputPinId))
            {
                continue;
            }

            FillColumnsForPins(jobRecords, upstreamOutputPinId, transformation.OutputColumns, transformation.Columns);
            // Stops at the first input link whose partner pin gives columns, so later input links
            // are never merged in.
            if (transformation.OutputColumns.Count > 0)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Fills the output columns from the primary (first) output pin.
    /// </summary>
    private static void FillNamedPrimaryOutputColumns(IReadOnlyDictionary<string, DsxRecord> jobRecords, DsxRecord source, DsxFilterTransformation transformation)
    {
        // The first output pin is the primary link.
        var primaryOutputPinId = (source.Property("OutputPins") ?? string.Empty)
            .Split('|', StringSplitOptions.RemoveEmptyEntries)
            .FirstOrDefault();
        if (primaryOutputPinId is null)
        {
            return;
        }

        FillColumnsForPins(jobRecords, primaryOutputPinId, transformation.OutputColumns, transformation.Columns);
    }

    /// <summary>
    /// Compact-layout resolution: the stage's own link list (F10) names the primary link's pin
    /// directly, and that pin lists the column names (F21). A pin record absent from this scope
    /// leaves the output columns empty.
    /// </summary>
    private static void FillColumnsCompact(DsxRecord source, DsxFilterTransformation transformation, DsxProjectorContext context)
    {
        var compactLinkIds = DsxCompactLinkRefs.Split(source.Property("F10"));
        if (compactLinkIds.Length == 0)
        {
            return;
        }

        var primaryPinId = DsxCompactLinkRefs.PinIdOf(compactLinkIds[0]);
        // A primary pin missing from the index leaves the output columns empty without falling
        // back upstream.
        if (!context.JobRecordIndex.TryGetValue(primaryPinId, out var pinRecord))
        {
            return;
        }

        foreach (var columnName in DsxCompactLinkRefs.Split(pinRecord.Property("F21")))
        {
            var column = new Column { Name = columnName };
            transformation.OutputColumns.Add(column);
            transformation.Columns.Add(column);
        }
    }

    /// <summary>
    /// Adds a column for every sub-record with a SqlType in the given '|'-separated pins, both to
    /// the direction's columns and to the full column list.
    /// </summary>
    private static void FillColumnsForPins(IReadOnlyDictionary<string, DsxRecord> jobRecords, string pinsProperty, ICollection<Column> directionColumns, ICollection<Column> allColumns)
    {
        foreach (var pinId in pinsProperty?.Split('|') ?? [])
        {
            if (!jobRecords.TryGetValue(pinId, out var pinRecord))
            {
                continue;
            }

            foreach (var columnRecord in pinRecord.Content.OfType<DsxSubRecord>())
            {
                if (columnRecord.Property("SqlType") is null)
                {
                    continue;
                }

                var columnName = columnRecord.Property("Name") ?? "NO_NAME";
                var column = new Column { Name = columnName };
                directionColumns.Add(column);
                allColumns.Add(column);
            }
        }
    }

    /// <summary>
    /// Splits the Where blob on its '\(n)' field marks and pairs each 'where' value with the
    /// numeric output index given by the 'target' that follows it.
    /// </summary>
    private static IReadOnlyList<DecodedRoute> DecodeRoutes(DsxRecord definition)
    {
        var wherePropertyValue = ExtractWhereBlob(definition);
        if (string.IsNullOrWhiteSpace(wherePropertyValue))
        {
            return Array.Empty<DecodedRoute>();
        }

        var statements = FieldMarkRegex.Split(wherePropertyValue)
            .Select(segment => segment.Trim())
            .Where(segment => segment.Length > 0)
            .ToList();

        var routes = new List<DecodedRoute>();
        string pendingPredicate = null;
        // The loop stops one short of the end because each keyword's value is the segment after
        // it; a trailing "where" or "target" with no value is dropped.
        for (var i = 0; i < statements.Count - 1; i++)
        {
            if (string.Equals(statements[i], "where", StringComparison.OrdinalIgnoreCase))
            {
                pendingPredicate = statements[i + 1];
            }
            else if (string.Equals(statements[i], "target", StringComparison.OrdinalIgnoreCase)
                && pendingPredicate is not null
                && int.TryParse(statements[i + 1], out var targetIndex))
            {
                routes.Add(new DecodedRoute(pendingPredicate, targetIndex));
                pendingPredicate = null;
            }
        }

        // Tolerate exports that omit the Target for the primary link.
        if (routes.Count == 0 && pendingPredicate is not null)
        {
            routes.Add(new DecodedRoute(pendingPredicate, 0));
        }

        return routes;
    }

    /// <summary>
    /// Reads the Where blob: the 'where' entry of the Mapping/Properties pair, or the first
    /// Properties value when no Mapping name matches.
    /// </summary>
    private static string ExtractWhereBlob(DsxRecord definition)
    {
        var whereBlob = definition.Property("F14");
        if (!string.IsNullOrEmpty(whereBlob))
        {
            var mappingNames = (definition.Property("F13") ?? string.Empty).Split("\\V");
            var values = whereBlob.Split("\\V");
            var index = Array.FindIndex(mappingNames, name => string.Equals(name.Trim(), "where", StringComparison.OrdinalIgnoreCase));
            if (index >= 0 && index < values.Length)
            {
                return values[index];
            }

            // With no "where" mapping name, the first Properties value is taken as the Where blob.
            return values.Length > 0 ? values[0] : string.Empty;
        }

        // Without a Mapping/Properties pair the Where clause arrives as its own property record.
        foreach (var property in definition.Content.OfType<DsxSubRecord>())
        {
            if (string.Equals(property.Property("Name"), "where", StringComparison.OrdinalIgnoreCase))
            {
                return property.Property("Value") ?? string.Empty;
            }
        }

        return string.Empty;
    }

    private static (DecodedRouting Routing, DsxFilterPredicateContext Context) DecodeRoutingWithContextCached(DsxRecord source, DsxProjectorContext context)
    {
        // Cached per stage in the context so the support check and the build decode the stage
        // once.
        return context.GetOrAddStageDecode<(DecodedRouting, DsxFilterPredicateContext)>(source, () => DecodeRoutingWithContext(source, context));
    }

    private sealed record DecodedRoute(string Predicate, int TargetIndex);

    /// <summary>
    /// Which output carries the stage's primary stream and its filter, every additional driver
    /// with its own filter, and the reject link name — Empty when there is none.
    /// </summary>
    private sealed record DecodedRouting(
        string PrimaryLinkName,
        string PrimaryPredicate,
        IReadOnlyList<DsxFilterRoute> AdditionalRoutes,
        string RejectLinkName);
}
