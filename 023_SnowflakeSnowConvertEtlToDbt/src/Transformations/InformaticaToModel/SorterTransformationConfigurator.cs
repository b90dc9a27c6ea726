/*
 * Turns a PowerCenter instance whose transformation type matches the sorter type name into an
 * InfPcSorterTransformation model. CreateAndConfigure first applies the base defaults. It then
 * asks a lookup service built from the projection context for the transformation definition. Only
 * when that lookup succeeds are the declaration name, sorter flags, columns and sort keys filled
 * in, so a failed lookup returns a model carrying only the defaults.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

using System.ComponentModel.Composition;
using EtlToDbt.Models;
using EtlToDbt.Models.Columns;
using EtlToDbt.Models.Order;
using EtlToDbt.Services.Interfaces;
using InfPc.AST;
using InfPowerCenter;
using Transformations.Common;
using EtlToDbt.Context;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class SorterTransformationConfigurator : BaseInformaticaPowerCenterConfigurator,
    ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// Create is called on each CreateAndConfigure, so every call gets a lookup service for its own
    /// projection context.
    /// </summary>
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    [ImportingConstructor]
    public SorterTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        // The match ignores case, and a missing type value gives false.
        return SorterTransformationType.Equals(instance.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase);
    }

    public Models.Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
    {
        var transformation = new InfPcSorterTransformation();
        SetupDefaultProperties(instance, transformation, projectionContext);

        var powrmartService = powrmartLookupServiceFactory.Create(projectionContext);
        if (powrmartService.TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName))
        {
            transformation.DeclarationName = declarationName;
            ConfigureSettings(transformation, transformationDef);
            ConfigureColumns(transformation, transformationDef);
        }

        return transformation;
    }

    private void ConfigureSettings(InfPcSorterTransformation transformation, InfPcTransformation transformationDef)
    {
        transformation.Distinct = IsDistinctSorter(transformationDef);
        transformation.CaseInsensitive = IsCaseInsensitiveSorter(transformationDef);

        var nullTreatedLow = GetTableAttributeValue(transformationDef, "Null Treated Low");
        // Only a value equal to YES, in any case, sets the flag; a missing attribute comes back as
        // null and leaves it false.
        transformation.NullTreatedLow = "YES".Equals(nullTreatedLow, StringComparison.OrdinalIgnoreCase);

        var transactionScope = GetTableAttributeValue(transformationDef, "Transformation Scope");
        // Any scope other than Transaction, or no scope attribute at all, leaves
        // HasTransactionScope false.
        transformation.HasTransactionScope = "Transaction".Equals(transactionScope, StringComparison.OrdinalIgnoreCase);
    }

    private void ConfigureColumns(InfPcSorterTransformation transformation, InfPcTransformation transformationDef)
    {
        var sortKeys = new List<SorterKeySpecifier>();

        // Each field becomes one Column object added to all three lists, so a change made through
        // one list shows in the others; sort keys keep the field order.
        foreach (var field in transformationDef.TransformFields)
        {
            var dataType = field.DataType.Value?.AsString();
            // A missing name becomes an empty string and a missing type becomes DefaultDataType;
            // precision "10" gives 10, while a missing or non-numeric value gives 0.
            var column = new Column
            {
                Name = field.Name.Value.AsString() ?? string.Empty,
                DataType = dataType ?? DefaultDataType,
                Precision = int.TryParse(field.Precision.Value?.AsString(), out var p) ? p : 0
            };

            transformation.Columns.Add(column);
            transformation.InputColumns.Add(column);
            transformation.OutputColumns.Add(column);

            var isSortKey = field.IsSortKey.Value?.Value.AsString();
            if ("YES".Equals(isSortKey, StringComparison.OrdinalIgnoreCase))
            {
                var direction = GetSortDirection(field);
                // The sort key keeps the raw field type, or an empty string, not the
                // DefaultDataType fallback used by the column.
                sortKeys.Add(new SorterKeySpecifier(column.Name, direction, dataType ?? string.Empty));
            }
        }

        transformation.SortKeys = sortKeys;
    }

    private static OrderDirection GetSortDirection(InfPcTransformField field)
    {
        // A missing direction sorts ascending; a present value that differs from
        // AscendingDirection, compared case-sensitively, sorts descending.
        return field.SortDirection.HasValue && field.SortDirection.Value?.Value.AsString() != AscendingDirection
            ? OrderDirection.Descending
            : OrderDirection.Ascending;
    }

    private static string? GetTableAttributeValue(InfPcTransformation transformationDef, string attributeName)
    {
        // The first attribute whose name matches, ignoring case, wins; null TableAttributes or no
        // match returns null.
        return transformationDef.TableAttributes?.FirstOrDefault(a => attributeName.Equals(a.Name.Value.AsString(), StringComparison.OrdinalIgnoreCase))?.Value?.Value.AsString();
    }
}
