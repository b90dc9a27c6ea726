/*
 * Builds an aggregator model from a PowerCenter instance element. IsApplicable accepts only
 * instances of type Aggregator whose resolved definition has a GROUPBY field. CreateAndConfigure
 * resolves the same definition, fills provenance and column lists, copies an upstream Sorter's key
 * order and collects variable references. Each method creates its own lookup service from the
 * factory for the given context.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Configurator that handles Aggregator transformations, mapping them to <see cref="AggregatorTransformation"/>.
/// Resolves their reusable transformation definition via the PowrmartLookupService.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class AggregatorTransformationConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// A factory is kept instead of a service because each call builds a lookup service for the
    /// context it receives.
    /// </summary>
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    private readonly Variables.IEtlVariableReferenceExtractionService variableReferenceService;

    [ImportingConstructor]
    public AggregatorTransformationConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        [Import("InfPcToDbtAndSnowflakeScripting")] Variables.IEtlVariableReferenceExtractionService variableReferenceService)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.variableReferenceService = variableReferenceService;
    }

    /// <inheritdoc/>
    public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var transformation = new AggregatorTransformation();
        SetupDefaultProperties(instance, transformation, context);

        var powrmartLookupService = powrmartLookupServiceFactory.Create(context);

        // A missing definition throws here, while IsApplicable returns false for the same case, so
        // this method relies on IsApplicable having passed first.
        if (!powrmartLookupService.TryGetTransformationDefinition(instance, out var transformationDefinition, out var declarationName))
        {
            throw new NotSupportedException("Definition not found");
        }

        transformation.DeclarationName = declarationName;

        // Resolve the declaring origin once for the provenance properties.
        var declaringOrigin = powrmartLookupService.GetDeclaringOrigin(instance);
        transformation.OwningPackage = declaringOrigin?.FolderName;
        transformation.DeclaringFolderName = declaringOrigin?.FolderName;
        // When there is no declaring origin, or its transformation name is null, the definition's
        // own name is used.
        transformation.DeclaringDefinitionName = declaringOrigin?.TransformationName
                                              ?? transformationDefinition.Name.Value.AsString();

        foreach (InfPcTransformField field in transformationDefinition.TransformFields)
        {
            // With includeLocalPorts true, LOCAL VARIABLE ports become ColumnExpression with
            // IsLocal set, and OUTPUT ports with a non-blank expression also become
            // ColumnExpression.
            Column column = CreateColumnWithPrecision(field, includeLocalPorts: true);

            var isProcessed = false;

            // Collect groupby columns
            if (IsGroupByField(field))
            {
                // One field can go into several lists. For example, an INPUT/OUTPUT port marked
                // GROUPBY is added to GroupByColumns, OutputColumns and InputColumns as the same
                // Column object.
                transformation.GroupByColumns.Add(column);
                isProcessed = true;
            }

            // Collect output columns (OUTPUT, INPUT/OUTPUT and LOCAL VARIABLE)
            if (IsOutputField(field) || IsInputOutputField(field) || IsLocalField(field))
            {
                transformation.OutputColumns.Add(column);
                isProcessed = true;
            }

            // Collect input columns
            if (IsInputField(field) || IsInputOutputField(field))
            {
                transformation.InputColumns.Add(column);
                isProcessed = true;
            }

            // A port such as LOOKUP/OUTPUT that is not a group-by field matches no branch and
            // aborts the whole transformation. A GROUPBY field of any port type gets past this
            // check.
            if (!isProcessed)
            {
                throw new NotSupportedException();
            }

            // Collect all columns
            transformation.Columns.Add(column);
        }

        // Carry the sort key order of an upstream Sorter, when there is one.
        if (TryResolveUpstreamSortOrder(instance, context, powrmartLookupService, out var orderSpecifiers))
        {
            // This runs only when a preceding Sorter is found and its definition resolves. A
            // Sorter with no key fields still assigns an empty list.
            transformation.OrderSpecifiers = orderSpecifiers;
        }

        CollectVariableReferences(transformationDefinition, transformation, context, variableReferenceService);

        return transformation;
    }

    /// <inheritdoc/>
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        // The type is compared ordinally and case-sensitively with "Aggregator", and a missing
        // type returns false.
        if (instance.TransformationType.Value?.Value.AsString() != AggregatorTransformationType)
        {
            return false;
        }

        var powrmartLookupService = powrmartLookupServiceFactory.Create(context);

        if (!powrmartLookupService.TryGetTransformationDefinition(instance, out var transformationDefinition, out _))
        {
            return false;
        }

        // An Aggregator with no GROUPBY field is not claimed by this configurator.
        return transformationDefinition.TransformFields.Any(field => field.ExpressionType.Value?.Value.AsString() == GroupFieldExpressionType);
    }

    /// <inheritdoc/>
    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;
}
