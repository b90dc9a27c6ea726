/*
 * Turns a parsed mapping from the AST into flat record objects: instance records, transformation
 * records, variable records, set-variable usages, ordered target instance names and built-in
 * function usages. Extract builds the full record. ExtractFromOriginFolder first finds a folder
 * and a mapping by name, then hands off to Extract. ExtractVariablesOnly builds a reduced record
 * with no folder context and no table-name resolution. For each instance, a source, target or
 * lookup table name is resolved through shortcut resolution and the folder's definitions, falling
 * back to a name taken from the instance when nothing matches. Table attributes are filtered
 * through fixed name lists into case-insensitive dictionaries that hold only non-empty values.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.InfPc.AST;

internal static class InfPcMappingRecordExtractor
{
    /// <summary>
    /// Attribute names copied from each instance's table attributes into its record; names not
    /// present here are dropped.
    /// </summary>
    private static readonly string[] InstanceAttributeNames =
    {
        "Table Name Prefix",
        "Source Table Name",
        "Target Table Name",
        "Sql Query",
    };

    /// <summary>
    /// Attribute names kept for transformation records; the raw "Lookup table name" stored here is
    /// separate from the resolved lookup table name on instance records.
    /// </summary>
    private static readonly string[] TransformationAttributeNames =
    {
        "Sql Query",
        "Lookup table name",
        "Source Type",
    };

    /// <summary>
    /// Shared case-insensitive empty dictionary, handed to every minimal instance record in
    /// ExtractVariablesOnly so each one does not allocate its own.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> EmptyAttributes =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The folder must be the one that owns the mapping. When allFolders is null, the cross-folder
    /// lookups (set-variable usages, built-in functions, reusable lookup transformations) search
    /// only that folder.
    /// </summary>
    public static InfPcMappingRecord Extract(
        string repositoryName,
        InfPcFolder folder,
        InfPcMapping mapping,
        IEnumerable<InfPcFolder> allFolders = null)
    {
        var folderName = InfPcExtensionUtils.GetName(folder.Name) ?? string.Empty;
        var mappingName = InfPcExtensionUtils.GetName(mapping.Name) ?? string.Empty;
        var instances = mapping.Instances
            .Select(instance => ExtractInstance(folder, mapping, instance, allFolders))
            .ToList();
        var transformations = mapping.Transformations
            .Select(ExtractTransformation)
            .ToList();
        var variables = mapping.MappingVariables
            .Select(ExtractVariable)
            .ToList();

        // Falls back to a one-element array holding the owning folder, matching the fallback used
        // for reusable lookup transformations.
        var setVariableUsages = InfPcSetVariableUsageExtractor.Extract(
            allFolders ?? new[] { folder }, folder, mapping);

        var orderedTargetInstanceNames = InfPcAstUtilities.ExtractOrderedTargetInstanceNames(mapping);

        var deployedBuiltInFunctions = InfPcBuiltInVariableUsageExtractor.Extract(
            allFolders ?? new[] { folder }, folder, mapping);

        return new InfPcMappingRecord(
            repositoryName ?? string.Empty,
            folderName ?? string.Empty,
            mappingName,
            instances,
            transformations,
            variables,
            setVariableUsages,
            orderedTargetInstanceNames,
            deployedBuiltInFunctions);
    }

    /// <summary>Extract a mapping record by looking up the named mapping in the
    /// folder named <paramref name="originFolderName"/>. Returns null if the
    /// folder or mapping cannot be located.</summary>
    public static InfPcMappingRecord ExtractFromOriginFolder(
        string repositoryName,
        IEnumerable<InfPcFolder> allFolders,
        string originFolderName,
        string realName)
    {
        // Blank or whitespace-only names return null before any folder is searched.
        if (string.IsNullOrWhiteSpace(originFolderName) || string.IsNullOrWhiteSpace(realName))
        {
            return null;
        }

        // Folder names match case-insensitively and the first match wins; a null folder list
        // leaves folder null.
        var folder = allFolders?.FirstOrDefault(candidate =>
            string.Equals(InfPcExtensionUtils.GetName(candidate.Name), originFolderName, StringComparison.OrdinalIgnoreCase));

        var mapping = InfPcAstUtilities.FindMappingByName(folder, realName);

        // Both lookups must succeed, because Extract dereferences the folder and the mapping
        // directly.
        if (mapping is null || folder is null)
        {
            return null;
        }

        return Extract(repositoryName, folder, mapping, allFolders);
    }

    /// <summary>
    /// Extracts a mapping record exposing its mapping-level parameters/variables and a
    /// minimal view of its instances (name and types only, without attributes or
    /// resolved table names).
    /// </summary>
    public static InfPcMappingRecord ExtractVariablesOnly(InfPcMapping mapping)
    {
        var mappingName = InfPcExtensionUtils.GetName(mapping.Name) ?? string.Empty;

        // Each minimal instance keeps only its name and types: no associated sources, empty
        // attributes, null table names and not a flat file.
        var instances = mapping.Instances
            .Select(instance =>
            {
                var instName = instance.GetName();
                var instTypeValues = instance.Type.Value?.Value.AsString()?.Trim();
                var transformTypeValues = instance.TransformationType.Value?.Value.AsString()?.Trim();
                var transformNameValues = instance.TransformationName.Value?.Value.AsString()?.Trim();
                return new InfPcMappingInstanceRecord(
                    instName,
                    instTypeValues,
                    transformTypeValues,
                    transformNameValues,
                    Array.Empty<string>(),
                    EmptyAttributes,
                    null,
                    null,
                    null,
                    null,
                    false,
                    null);
            })
            .ToList();

        var variables = mapping.MappingVariables
            .Select(ExtractVariable)
            .ToList();

        // Repository name, folder name, transformations, set-variable usages, target order and
        // built-in functions are all left empty.
        return new InfPcMappingRecord(
            string.Empty,
            string.Empty,
            mappingName,
            instances,
            Array.Empty<InfPcMappingTransformationRecord>(),
            variables,
            Array.Empty<InfPcSetVariableUsage>(),
            Array.Empty<string>(),
            Array.Empty<string>());
    }

    /// <summary>
    /// Only one of source, target or lookup table name is filled, chosen by instance type and then
    /// by transformation type. The flat-file check runs on its own, so one instance can carry both
    /// a source table name and a flat file name.
    /// </summary>
    private static InfPcMappingInstanceRecord ExtractInstance(
        InfPcFolder folder,
        InfPcMapping mapping,
        InfPcInstanceElement instance,
        IEnumerable<InfPcFolder> allFolders = null)
    {
        var instanceName = instance.GetName();
        var instanceType = instance.Type.Value?.Value.AsString()?.Trim();
        var transformationType = instance.TransformationType.Value?.Value.AsString()?.Trim();
        var transformationName = instance.TransformationName.Value?.Value.AsString()?.Trim();
        // Associated source names are trimmed, and null or empty ones are dropped.
        var associatedSourceInstances = instance.AssociatedSourceInstances
            .Select(a => a.Name.Value.AsString()?.Trim())
            .Where(n => !string.IsNullOrEmpty(n))
            .ToList();
        var tableAttributes = ProjectTableAttributes(instance.TableAttributes, InstanceAttributeNames);
        string sourceInstanceName = null;
        string sourceTableName = null;
        string targetTableName = null;
        string lookupTableName = null;
        var isFlatFile = false;
        string flatFileName = null;

        // Type comparisons ignore case, so "source" also matches. The owner name comes from the
        // matched definition, and the table name falls back to the instance name when no
        // definition is found.
        if (string.Equals(instanceType, "SOURCE", StringComparison.OrdinalIgnoreCase))
        {
            var sourceDef = FindSourceDefinition(folder, instance, instanceName);
            sourceInstanceName = sourceDef?.OwnerName.Value?.Value.AsString()?.Trim();
            sourceTableName = ResolveSourceTableName(sourceDef, instanceName);
        }
        else if (string.Equals(instanceType, "TARGET", StringComparison.OrdinalIgnoreCase))
        {
            targetTableName = ResolveTargetTableName(folder, instance, instanceName);
        }
        else if (string.Equals(transformationType, "Lookup Procedure", StringComparison.OrdinalIgnoreCase))
        {
            lookupTableName = ResolveLookupTableName(folder, mapping, instance, instanceName, allFolders);
        }

        if (string.Equals(transformationType, "Source Definition", StringComparison.OrdinalIgnoreCase))
        {
            var sourceDef = FindSourceDefinition(folder, instance, instanceName);
            isFlatFile = IsFlatFileSource(instance, sourceDef);
            if (isFlatFile)
            {
                // Uses the definition's trimmed name. Only when that is null, for example when no
                // definition was found, does it fall back to the untrimmed transformation name.
                flatFileName = sourceDef?.Name.Value.AsString()?.Trim()
                    ?? instance.TransformationName.Value?.Value.AsString();
            }
        }

        return new InfPcMappingInstanceRecord(
            instanceName,
            instanceType,
            transformationType,
            transformationName,
            associatedSourceInstances,
            tableAttributes,
            sourceInstanceName,
            sourceTableName,
            targetTableName,
            lookupTableName,
            isFlatFile,
            flatFileName);
    }

    private static InfPcMappingTransformationRecord ExtractTransformation(
        InfPcTransformation transformation)
    {
        var transformationName = transformation.Name.Value.AsString()?.Trim();
        var transformationType = transformation.Type.Value?.AsString()?.Trim();
        var tableAttributes = ProjectTableAttributes(
            transformation.TableAttributes,
            TransformationAttributeNames);

        return new InfPcMappingTransformationRecord(
            transformationName,
            transformationType,
            tableAttributes);
    }

    /// <summary>
    /// Internal so that ExtractVariablesOnly can reuse it. Optional fields reached through a
    /// null-conditional come back as null when the attribute is absent.
    /// </summary>
    internal static InfPcMappingVariableRecord ExtractVariable(
        InfPcMappingVariable variable)
    {
        var name = variable.Name.Value.AsString();
        var userDefined = variable.UserDefined.Value?.Value.AsString();
        var defaultValue = variable.DefaultValue.Value?.Value.AsString();
        var dataType = variable.DataType.Value.AsString();
        var isExpressionValue = variable.IsExpressionVariable.Value?.Value.AsString();
        var isParamValue = variable.IsParam.Value?.Value.AsString();
        var aggFunction = variable.AggFunction.Value?.Value.AsString();

        // A value that is missing or does not parse becomes 0, so "10" gives 10 while "" or "ten"
        // gives 0.
        var precision = int.TryParse(variable.Precision.Value.AsString(), out var p) ? p : 0;
        var scale = int.TryParse(variable.Scale.Value?.Value.AsString(), out var s) ? s : 0;

        return new InfPcMappingVariableRecord(
            name,
            userDefined,
            defaultValue,
            dataType,
            isExpressionValue,
            isParamValue,
            aggFunction,
            precision,
            scale);
    }

    /// <summary>
    /// For each wanted name, the attribute value is looked up and stored only if it is non-empty.
    /// For example, an empty "Sql Query" with "Source Table Name" set to ORDERS yields a single
    /// entry.
    /// </summary>
    private static IReadOnlyDictionary<string, string> ProjectTableAttributes(
        Zenletia.Common.AST.Sequence<InfPcNameValuePair> attributes,
        string[] names)
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var name in names)
        {
            var value = InfPcMappingSessionOverrideService.GetTableAttribute(attributes, name);
            if (!string.IsNullOrEmpty(value))
            {
                result[name] = value;
            }
        }

        return result;
    }

    /// <summary>
    /// The definition name comes from the transformation name, or the instance name when that is
    /// null. It goes through shortcut resolution with the source predicate, then is matched
    /// case-insensitively against the folder's sources. The result is null when nothing matches.
    /// </summary>
    private static InfPcSourceElement FindSourceDefinition(
        InfPcFolder folder,
        InfPcInstanceElement instance,
        string instanceName)
    {
        var defName = instance.TransformationName.Value?.Value.AsString()?.Trim() ?? instanceName;
        (defName, _) = InfPcShortcutResolver.Resolve(folder, defName,
            InfPcShortcutResolver.IsSourceShortcut);
        return folder.Sources.FirstOrDefault(s =>
            string.Equals(s.Name.Value.AsString()?.Trim(), defName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Prefers the definition's own name and returns the instance name when there is no definition
    /// or its name is empty.
    /// </summary>
    private static string ResolveSourceTableName(InfPcSourceElement sourceDef, string instanceName)
    {
        var defName = sourceDef?.Name.Value.AsString()?.Trim();
        if (string.IsNullOrEmpty(defName))
        {
            return instanceName;
        }

        return defName;
    }

    /// <summary>
    /// A "FlatFile" DBD name on the instance decides first. Otherwise the definition's database
    /// type must be "Flat File", and a missing definition gives false.
    /// </summary>
    private static bool IsFlatFileSource(
        InfPcInstanceElement instance,
        InfPcSourceElement sourceDef)
    {
        var dbdName = instance.DbdName.Value?.Value.AsString();
        if (string.Equals(dbdName, "FlatFile", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (sourceDef is null)
        {
            return false;
        }

        return string.Equals(sourceDef.DatabaseType.Value.AsString(), "Flat File", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Searches the mapping's own transformations first, then reusable transformations across
    /// folders, and reads their "Lookup table name" attribute. Every failed step falls back to the
    /// instance name.
    /// </summary>
    private static string ResolveLookupTableName(
        InfPcFolder folder,
        InfPcMapping mapping,
        InfPcInstanceElement instance,
        string instanceName,
        IEnumerable<InfPcFolder> allFolders = null)
    {
        var transformationName = instance.TransformationName.Value?.Value.AsString()?.Trim() ?? instanceName;
        // A transformation name that trims to empty also falls back, since the null-coalescing
        // above only covers null.
        if (string.IsNullOrWhiteSpace(transformationName))
        {
            return instanceName;
        }

        var transformation = FindTransformationByName(mapping.Transformations, transformationName);
        // Only the first tuple element, the transformation itself, is used here.
        transformation ??= InfPcAstUtilities.FindReusableTransformationByName(
            allFolders ?? new[] { folder }, folder, transformationName).Item1;

        var lookupTableName = transformation != null
            ? InfPcMappingSessionOverrideService.GetTableAttribute(transformation.TableAttributes, "Lookup table name")
            : null;

        if (string.IsNullOrEmpty(lookupTableName))
        {
            return instanceName;
        }

        return lookupTableName;
    }

    private static InfPcTransformation FindTransformationByName(
        IEnumerable<InfPcTransformation> transformations,
        string transformationName)
    {
        return transformations.FirstOrDefault(t =>
            string.Equals(t.Name.Value.AsString()?.Trim(), transformationName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Follows the same steps as FindSourceDefinition, but with the target shortcut predicate and
    /// the folder's targets. When no target matches, it returns the shortcut-resolved name rather
    /// than the instance name.
    /// </summary>
    private static string ResolveTargetTableName(
        InfPcFolder folder,
        InfPcInstanceElement instance,
        string instanceName)
    {
        var defName = instance.TransformationName.Value?.Value.AsString()?.Trim() ?? instanceName;
        (defName, _) = InfPcShortcutResolver.Resolve(folder, defName,
            InfPcShortcutResolver.IsTargetShortcut);
        var target = folder.Targets.FirstOrDefault(t =>
            string.Equals(t.Name.Value.AsString()?.Trim(), defName, StringComparison.OrdinalIgnoreCase));
        var tableName = target?.Name.Value.AsString()?.Trim();

        // An empty name here means no target definition matched the resolved name.
        if (string.IsNullOrEmpty(tableName))
        {
            return defName;
        }

        return tableName;
    }
}
