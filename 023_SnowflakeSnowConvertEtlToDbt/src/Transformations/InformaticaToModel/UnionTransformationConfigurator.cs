/*
 * Turns an Informatica PowerCenter custom transformation built from the union template into a
 * UnionTransformation model. IsApplicable accepts an instance only when its type is a custom
 * transformation and its looked-up definition uses the union template. CreateAndConfigure then
 * maps each incoming connector's target field to its source instance and passes that map to
 * ConfigureUnion. ConfigureUnion splits the definition's fields by group: the output group becomes
 * the union's output columns, and each input group becomes one UnionInput. Each UnionInput gets
 * column references from the field dependencies and a lineage id from the first of its fields that
 * has an upstream instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using IssueName = Miberia.Snow.Issues.IssueName;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Exported through MEF as one of the Informatica instance configurators; the metadata marks it as
/// usable when Snowflake Scripting is targeted.
/// </summary>
[Export(typeof(ITransformationConfigurator<
    InfPcInstanceElement,
    InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class UnionTransformationConfigurator : BaseInformaticaPowerCenterConfigurator,
    ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// Group types are compared case-sensitively against these values, while group names are
    /// matched case-insensitively further down.
    /// </summary>
    private const string OutputGroupType = "OUTPUT";
    private const string InputGroupType = "INPUT";
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    [ImportingConstructor]
    public UnionTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    /// <summary>
    /// Both checks must pass: the instance must be a custom transformation, and its resolved
    /// definition's template name must be the union template; a definition that cannot be found
    /// also yields false.
    /// </summary>
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        if (instance.TransformationType.Value?.Value.AsString() != "Custom Transformation")
        {
            return false;
        }

        var lookupService = powrmartLookupServiceFactory.Create(context);

        if (!lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out _))
        {
            return false;
        }

        return transformationDef.TemplateName.Value?.Value.AsString() == "Union Transformation";
    }

    /// <summary>
    /// If the definition lookup fails, the union still gets its default properties but has no
    /// declaration name, inputs or columns.
    /// </summary>
    public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
    {
        var transformation = new UnionTransformation();
        SetupDefaultProperties(instance, transformation, projectionContext);

        var lookupService = powrmartLookupServiceFactory.Create(projectionContext);

        if (lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var definitionName))
        {
            transformation.DeclarationName = definitionName;
            // The connector map has to be built before ConfigureUnion, because each input group's
            // lineage id is resolved from it.
            var fieldToUpstreamInstance = BuildFieldToUpstreamInstanceMap(instance, lookupService);
            ConfigureUnion(transformation, transformationDef, fieldToUpstreamInstance, projectionContext);
        }

        return transformation;
    }

    private void ConfigureUnion(
        UnionTransformation transformation,
        InfPcTransformation transformationDef,
        Dictionary<string, string> fieldToUpstreamInstance,
        InformaticaProjectionContext projectionContext)
    {
        // Maps each input field name to the output field it feeds; an input column keeps that
        // output name as its table column reference.
        var fieldDependencyMap = BuildFieldDependencyMap(transformationDef);
        // Fields whose group is null or blank are left out, so they never become output or input
        // columns.
        var allFieldsByGroup = transformationDef.TransformFields
            .Where(field => !string.IsNullOrWhiteSpace(field.Group.Value?.Value.AsString()))
            .GroupBy(field => field.Group.Value?.Value.AsString(), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key!, g => g.ToList(), StringComparer.OrdinalIgnoreCase);

        // Only the first group of type OUTPUT is used; with none, UnionOutputColumns and
        // OutputColumns keep whatever values they already held.
        var outputGroup = transformationDef.Groups
            .FirstOrDefault(group => group.Type.Value.AsString() == OutputGroupType);
        if (outputGroup is not null)
        {
            var outputGroupName = outputGroup.Name.Value.AsString();
            if (allFieldsByGroup.TryGetValue(outputGroupName, out var outputGroupFields))
            {
                // A precision that does not parse as an integer becomes 0, and a missing data type
                // falls back to the inherited DefaultDataType.
                transformation.UnionOutputColumns = outputGroupFields
                    .Select(field => new Column
                    {
                        Name = field.Name.Value.AsString(),
                        DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                        Precision = int.TryParse(field.Precision.Value?.AsString(), out var p) ? p : 0
                    })
                    .ToList();
                // OutputColumns is set to a separate list holding the same Column objects, so
                // adding to one list does not add to the other.
                transformation.OutputColumns = transformation.UnionOutputColumns.ToList();
            }
        }

        var folderName = projectionContext.Folder.Name.Value.AsString();
        var pipelineContainerName = projectionContext.PipelineContainer.GetName();

        // Order is parsed as an invariant-culture integer, so groups with orders "10" and "2" sort
        // as 2 then 10, not by their text.
        var inputGroups = transformationDef.Groups
            .Where(group => group.Type.Value.AsString() == InputGroupType)
            .OrderBy(group => int.Parse(group.Order.Value.AsString(), CultureInfo.InvariantCulture))
            .ToList();

        var inputs = new List<UnionInput>();
        foreach (var inputGroup in inputGroups)
        {
            var groupName = inputGroup.Name.Value.AsString();
            // An input group with no fields is still added, with an empty column list and no
            // lineage id.
            var unionInput = new UnionInput { InputName = groupName };

            if (allFieldsByGroup.TryGetValue(groupName, out var inputGroupFields))
            {
                unionInput.Columns = inputGroupFields.Select(field =>
                {
                    var fieldName = field.Name.Value.AsString();
                    // When a field has no dependency entry, its reference is an empty string, not
                    // null.
                    var tableColumnReference = fieldDependencyMap.TryGetValue(fieldName, out var upstreamField)
                        ? upstreamField
                        : string.Empty;
                    return new Column
                    {
                        Name = fieldName,
                        DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                        Precision = int.TryParse(field.Precision.Value?.AsString(), out var fieldPrecision) ? fieldPrecision : 0,
                        TableColumnReference = tableColumnReference
                    };
                }).ToList();

                unionInput.LineageId = ResolveLineageIdForInputGroup(
                    unionInput.Columns, fieldToUpstreamInstance, folderName, pipelineContainerName);
            }

            inputs.Add(unionInput);
        }

        // The first input by order becomes the pivot and the rest become additional inputs; for
        // orders 1, 2, 3 the pivot is group 1 and groups 2 and 3 follow in that order.
        if (inputs.Count > 0)
        {
            transformation.PivotInput = inputs[0];
            transformation.AdditionalInputs = inputs.Skip(1).ToList();
        }

        // Inputs that have no columns are not flagged, so a missing lineage id raises the issue
        // only for a group that actually holds fields.
        if (inputs.Any(input => input.Columns.Count > 0 && string.IsNullOrEmpty(input.LineageId)))
        {
            transformation.IssuesToAdd = [IssueName.LineageIdNotFound];
        }

        // Columns lists the output columns first, then each input's columns in group order, so a
        // name that appears in several groups shows up once per group.
        var allColumns = new List<Column>();
        allColumns.AddRange(transformation.UnionOutputColumns);
        foreach (var input in inputs)
        {
            allColumns.AddRange(input.Columns);
        }

        transformation.Columns = allColumns;
        transformation.InputColumns = inputs.SelectMany(i => i.Columns).ToList();
    }

    /// <summary>
    /// Keys are the union's own field names, compared case-insensitively; connectors with an empty
    /// field or instance name are skipped.
    /// </summary>
    private static Dictionary<string, string> BuildFieldToUpstreamInstanceMap(
        InfPcInstanceElement instance,
        IPowrmartLookupService powrmartLookupService)
    {
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var connector in powrmartLookupService.GetConnectorsToInstance(instance))
        {
            var fieldName = connector.ToField.Value.AsString();
            var upstreamInstanceName = connector.FromInstance.Value.AsString();
            if (!string.IsNullOrEmpty(fieldName) && !string.IsNullOrEmpty(upstreamInstanceName))
            {
                // If several connectors feed the same field, the last one enumerated wins.
                map[fieldName] = upstreamInstanceName;
            }
        }

        return map;
    }

    private static string ResolveLineageIdForInputGroup(
        List<Column> inputColumns,
        Dictionary<string, string> fieldToUpstreamInstance,
        string folderName,
        string pipelineContainerName)
    {
        // Walks the columns in order and takes the first one that has an upstream instance; for
        // columns A and B where only B is fed by SRC_X, the result is SRC_X.
        var firstInstanceName = inputColumns
            .Select(col => fieldToUpstreamInstance.TryGetValue(col.Name, out var instanceName) ? instanceName : null)
            .FirstOrDefault(inst => inst != null);

        // No column had an upstream instance, so the empty string is returned, and the caller
        // reports that as a missing lineage id.
        if (string.IsNullOrEmpty(firstInstanceName))
        {
            return string.Empty;
        }

        return InfPcNameUtilities.FormatTransformationId(folderName, pipelineContainerName, firstInstanceName, transformationType: null);
    }

    /// <summary>
    /// A later dependency with the same input field overwrites an earlier one, and entries with an
    /// empty name on either side are dropped.
    /// </summary>
    private static Dictionary<string, string> BuildFieldDependencyMap(InfPcTransformation transformationDef)
    {
        var dependencyMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var fieldDependency in transformationDef.FieldDependencies)
        {
            var inputFieldName = fieldDependency.InputField.Value.AsString();
            var outputFieldName = fieldDependency.OutputField.Value.AsString();
            if (!string.IsNullOrEmpty(inputFieldName) && !string.IsNullOrEmpty(outputFieldName))
            {
                dependencyMap[inputFieldName] = outputFieldName;
            }
        }

        return dependencyMap;
    }
}
