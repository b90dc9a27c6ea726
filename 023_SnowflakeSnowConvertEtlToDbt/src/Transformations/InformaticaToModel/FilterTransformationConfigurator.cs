/*
 * Builds a filter transformation model from an Informatica PowerCenter instance whose
 * transformation type is "Filter", compared without regard to case. CreateAndConfigure first
 * applies the base defaults, then asks a repository lookup service, created for the current
 * projection context, for the instance's transformation definition. Only when that definition is
 * found does it fill in declaring names, columns, the filter condition and variable references, in
 * that order. Otherwise the returned model carries only the defaults. Columns are built from the
 * definition's fields and sorted into input and output lists by port type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// The SupportsSnowflakeScripting metadata flag is what lets the configurator registry keep this
/// configurator when the output target is Snowflake Scripting.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata(nameof(IConfiguratorTargetMetadata.SupportsSnowflakeScripting), true)]
[method: ImportingConstructor]
public class FilterTransformationConfigurator(
    IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
    [Import("InfPcToDbtAndSnowflakeScripting")] IEtlVariableReferenceExtractionService variableReferenceService)
    : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
private const string FilterTransformationType = "Filter";
private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory = powrmartLookupServiceFactory;
private readonly IEtlVariableReferenceExtractionService variableReferenceService = variableReferenceService;

public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

/// <summary>
/// A missing transformation type yields null, which never equals the constant, so such instances
/// are rejected.
/// </summary>
public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    => FilterTransformationType.Equals(
        instance.TransformationType.Value?.Value.AsString(),
        StringComparison.OrdinalIgnoreCase);

public Models.Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
{
    var filterTransformation = new FilterTransformation();
    SetupDefaultProperties(instance, filterTransformation, projectionContext);
    var powrmartRepositoryService = this.powrmartLookupServiceFactory.Create(projectionContext);
    // When no definition resolves, the model is returned with only the defaults set above.
    if (powrmartRepositoryService.TryGetTransformationDefinition(instance, out var transformationDef, out var declaringDefinitionName))
    {
        filterTransformation.DeclarationName = declaringDefinitionName;
        var declaringOrigin = powrmartRepositoryService.GetDeclaringOrigin(instance);
        filterTransformation.DeclaringFolderName = declaringOrigin?.FolderName;
        // Prefers the origin's transformation name. With no origin, or an origin without that
        // name, the definition's own name is used.
        filterTransformation.DeclaringDefinitionName = declaringOrigin?.TransformationName ?? transformationDef!.Name.Value.AsString();

        ConfigureColumns(filterTransformation, transformationDef!);
        ConfigureFilterConditions(filterTransformation, transformationDef!);
        CollectVariableReferences(transformationDef!, filterTransformation, projectionContext, variableReferenceService);
    }
    return filterTransformation;
}

private void ConfigureColumns(FilterTransformation filterTransformation, InfPcTransformation transformationDef)
{
    var allColumns = new List<Column>();
    var inputColumns = new List<Column>();
    var outputColumns = new List<Column>();

    foreach (var field in transformationDef.TransformFields)
    {
        // Every field lands in Columns, while categorization may add it to neither, one, or both
        // of the port lists.
        var column = this.CreateColumnFromField(field);
        allColumns.Add(column);
        CategorizeColumn(column, field, inputColumns, outputColumns);
    }

    filterTransformation.Columns = allColumns;
    filterTransformation.InputColumns = inputColumns;
    filterTransformation.OutputColumns = outputColumns;
}

private Column CreateColumnFromField(InfPcTransformField field)
{
    return new Column
    {
        Name = field.Name.Value.AsString() ?? string.Empty,
        DataType = field.DataType.Value.AsString() ?? DefaultDataType,
        Precision = int.TryParse(field.Precision.Value?.AsString(), out var precision) ? precision : 0
    };
}

private void CategorizeColumn(Column column, InfPcTransformField field, List<Column> inputColumns, List<Column> outputColumns)
{
    var portType = field.PortType.Value.AsString();
    // These are substring checks rather than equality, so a port type containing both the input
    // and output markers puts the same column in both lists.
    if (portType?.Contains(InputPortType) == true)
    {
        inputColumns.Add(column);
    }
    if (portType?.Contains(OutputPortType) == true)
    {
        outputColumns.Add(column);
    }
}

private void ConfigureFilterConditions(FilterTransformation filterTransformation, InfPcTransformation transformationDef)
{
    // Null TableAttributes yields no attribute. The first attribute passing the predicate wins, so
    // a blank-valued "Filter Condition" placed ahead of a filled one is skipped.
    var filterConditionAttr = transformationDef.TableAttributes?
        .FirstOrDefault(IsFilterConditionAttribute);

    // With no matching attribute the condition is an empty string rather than null.
    filterTransformation.FilterConditions = filterConditionAttr?.Value?.Value.AsString() ?? string.Empty;
}

/// <summary>
/// The value is read only when the name matches, because of the short-circuit "&amp;&amp;".
/// </summary>
private bool IsFilterConditionAttribute(InfPcNameValuePair attr)
    => attr.Name.Value.AsString()?.Equals("Filter Condition", StringComparison.OrdinalIgnoreCase) == true
       && !string.IsNullOrWhiteSpace(attr.Value?.Value.AsString());
}
