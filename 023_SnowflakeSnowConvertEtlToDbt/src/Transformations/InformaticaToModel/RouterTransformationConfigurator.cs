/*
 * Turns an Informatica Router instance into an InfPcRouterTransformation model. CreateAndConfigure
 * first applies the shared default properties, then looks up the instance's transformation
 * definition; if none is found, the model is returned with only those defaults. From the
 * definition it buckets transform fields by group name and builds one model group per output group
 * in numeric Order. It then splits those into expression groups and a default group, collects the
 * INPUT-group fields as input columns with their declared sizes and default values, and finally
 * gathers variable references through the injected extraction service.
 */
using System.Globalization;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// This configurator is used to configure a Router transformation.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class RouterTransformationConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// Group type values are matched with exact, case-sensitive string comparison; only OUTPUT and
    /// OUTPUT/DEFAULT groups become model groups.
    /// </summary>
    private const string OutputGroupType = "OUTPUT";
    private const string OutputDefaultGroupType = "OUTPUT/DEFAULT";
    private const string InputGroupType = "INPUT";
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    private readonly IEtlVariableReferenceExtractionService variableReferenceService;
    [ImportingConstructor]
    public RouterTransformationConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IEtlVariableReferenceExtractionService variableReferenceService)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.variableReferenceService = variableReferenceService;
    }

    /// <summary>
    /// The kind of configurator.
    /// </summary>
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Checks if the instance is a Router.
    /// </summary>
    /// <param name="instance">The Informatica instance element.</param>
    /// <param name="context">The projection context.</param>
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context) => instance.TransformationType.Value?.Value.AsString() == RouterTransformationType;

    public Models.Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
    {
        var routerTransformation = new InfPcRouterTransformation();
        SetupDefaultProperties(instance, routerTransformation, projectionContext);

        // The lookup service is created on each call from the projection context; a failed lookup
        // skips every step below without throwing.
        if (powrmartLookupServiceFactory.Create(projectionContext).TryGetTransformationDefinition(instance, out var transformationDefinition, out var declarationName))
        {
            routerTransformation.DeclarationName = declarationName;

            // Fields with a blank group are dropped before grouping, so the dictionary never holds
            // a null key. Keys are group names compared case-sensitively, which is how each output
            // group later finds its columns.
            var groupColumnsLookup = transformationDefinition.TransformFields
                .Where(field => !string.IsNullOrWhiteSpace(field.Group.Value?.Value.AsString()))
                .GroupBy(field => field.Group.Value?.Value.AsString())
                .ToDictionary(group => group.Key, group => group.ToList());

            // Each group's Order must parse as an integer with the invariant culture, or int.Parse
            // throws. For example, orders "2", "1" and "3" are visited as 1, 2, 3, and a group
            // whose name has no entry in the lookup gets an empty column list.
            List<Group> groups = [.. transformationDefinition.Groups
                .Where(group => group.Type.Value.AsString() == OutputGroupType || group.Type.Value.AsString() == OutputDefaultGroupType)
                .OrderBy(group => int.Parse(group.Order.Value.AsString(), CultureInfo.InvariantCulture))
                .Select(group =>
                {
                    var modelGroup = new Group { Name = group.Name.Value.AsString() };
                    modelGroup.Expression = group.Expression.Value?.Value.AsString() ?? string.Empty;
                    modelGroup.Columns = groupColumnsLookup.ContainsKey(group.Name.Value.AsString())
                        ? [.. groupColumnsLookup[group.Name.Value.AsString()].Select(field => new Column
                        {
                            Name = field.Name.Value.AsString(),
                            DataType = field.DataType.Value.AsString(),
                            Precision = 0,
                            TableColumnReference = field.RefField.Value?.Value.AsString() ?? string.Empty
                        })]
                        : [];
                    return modelGroup;
                })];
            // Whitespace-only expressions count as blank here and in the default-group test below,
            // so a group whose expression is only spaces is treated like the default.
            routerTransformation.Groups = [.. groups.Where(group => !string.IsNullOrWhiteSpace(group.Expression))];
            // Tracing the example: if order 1 has an empty expression and orders 2 and 3 have
            // conditions, Groups holds orders 2 and 3 and the default is order 1. When several
            // groups are blank, only the first by order becomes the default; with none, the
            // default is null.
            routerTransformation.DefaultGroup = groups.FirstOrDefault(group => string.IsNullOrWhiteSpace(group.Expression));

            var inputColumns = new List<Column>();
            // Only fields whose group value is exactly INPUT are read; fields without a name are
            // skipped below.
            foreach (var field in transformationDefinition.TransformFields.Where(field => field.Group.Value?.Value.AsString() == InputGroupType))
            {
                var columnName = field.Name.Value.AsString();
                if (!string.IsNullOrWhiteSpace(columnName))
                {
                    inputColumns.Add(new Column
                    {
                        Name = columnName,
                        DataType = field.DataType.Value.AsString() ?? string.Empty,
                        DeclaredPrecision = ParseOrNull(field.Precision.Value.AsString()),
                        DeclaredScale = ParseOrNull(field.Scale.Value?.Value.AsString())
                    });

                    // A default value is recorded only when it is present and non-blank; a later
                    // field with the same name overwrites an earlier entry.
                    if (field.DefaultValue.HasValue && !string.IsNullOrWhiteSpace(field.DefaultValue.Value.Value.AsString()))
                    {
                        routerTransformation.InputPortDefaultValues[columnName] = field.DefaultValue.Value.Value.AsString()!;
                    }
                }
            }
            routerTransformation.InputColumns = inputColumns;

            CollectVariableReferences(transformationDefinition, routerTransformation, projectionContext, variableReferenceService);
        }

        return routerTransformation;
    }

    /// <summary>
    /// Parses with int.TryParse, so "10" gives 10, while an empty or non-numeric value gives null
    /// instead of throwing.
    /// </summary>
    private static int? ParseOrNull(string value)
        => int.TryParse(value, out var parsed) ? parsed : null;
}
