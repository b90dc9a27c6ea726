using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Abstract base configurator for mapplet instance transformations.
/// Handles mapplet resolution and common configuration logic.
/// </summary>
public abstract class BaseMappletInstanceConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    protected BaseMappletInstanceConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        PowrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    /// <summary>
    /// Gets the configurator kind.
    /// </summary>
    public abstract ConfiguratorKind Kind { get; }

    /// <summary>
    /// Gets the power center lookup service factory.
    /// </summary>
    protected IPowrmartLookupServiceFactory PowrmartLookupServiceFactory { get; }

    /// <summary>
    /// Resolves the most agnostic Transformation model based on the instance element located in the mapping file.
    /// </summary>
    /// <param name="instance">Element to represent.</param>
    /// <param name="projectionContext">The projection context information to resolve the transformation.</param>
    /// <returns>The most agnostic Transformation element to be able to model the external element.</returns>
    public abstract Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext);

    /// <summary>
    /// Checks if this configurator is applicable for the given instance configuration info.
    /// </summary>
    /// <param name="instance">Element to represent.</param>
    /// <param name="context">The projection context information to resolve the transformation.</param>
    /// <returns>True if this configurator is applicable.</returns>
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        // The type test is case-insensitive, unlike the exact match used for Aggregators.
        if (!"Mapplet".Equals(instance.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // A null name becomes empty so shortcut and folder lookups still run.
        var instanceName = instance.Name.Value.AsString() ?? string.Empty;
        var (mappletName, folderName) = ResolveMappletNameAndFolder(instanceName, instance, context);

        var mapplet = FindMapplet(mappletName, folderName, context);
        // Unsupported mapplet patterns are always skipped.
        return mapplet is not null
            && !mapplet.IsUnsupportedPattern()
            && IsApplicableForMapplet(mapplet);
    }

    /// <summary>
    /// Checks if this configurator handles the specific mapplet type.
    /// </summary>
    /// <param name="mapplet">The mapplet definition.</param>
    /// <returns>True if applicable.</returns>
    protected abstract bool IsApplicableForMapplet(InfPcMapplet mapplet);

    /// <summary>
    /// Configures the output columns for the mapplet instance transformation.
    /// </summary>
    protected void ConfigureOutputColumns(
        MappletInstanceTransformation mappletInstanceTransformation,
        string mappletName,
        string folderName,
        InformaticaProjectionContext context)
    {
        var mappletDef = FindMapplet(mappletName, folderName, context);
        // When the mapplet or its interface transformation is missing, the instance's column lists
        // are left untouched.
        if (mappletDef == null)
        {
            return;
        }

        mappletInstanceTransformation.IsPassive = mappletDef.IsPassiveMapplet();

        // The first transformation typed "Mapplet" is taken as the interface whose fields define
        // the instance ports.
        var mappletTransformation = mappletDef.GetTransformations()
            .FirstOrDefault(t => "Mapplet".Equals(t.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase));

        if (mappletTransformation is null)
        {
            return;
        }

        var outputColumns = new List<Column>();
        var inputColumns = new List<Column>();
        foreach (var field in mappletTransformation.TransformFields)
        {
            var portType = field.PortType.Value.AsString();
            var column = new Column
            {
                Name = field.Name.Value.AsString() ?? string.Empty,
                DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                Precision = int.TryParse(field.Precision.Value?.AsString(), out var prec) ? prec : 0
            };

            // Substring tests mean INPUT/OUTPUT ports count only as outputs, since the output
            // check runs first; ports containing neither word are dropped.
            if (portType?.Contains(OutputPortType) == true)
            {
                outputColumns.Add(column);
            }
            else if (portType?.Contains(InputPortType) == true)
            {
                // Only non-blank defaults are copied onto input columns.
                if (field.DefaultValue.HasValue && !string.IsNullOrWhiteSpace(field.DefaultValue.Value.Value.AsString()))
                {
                    column.DefaultValue = field.DefaultValue.Value.Value.AsString();
                }

                inputColumns.Add(column);
            }
        }

        mappletInstanceTransformation.OutputColumns = outputColumns;
        // Columns and OutputColumns share the same list instance, so changing one changes the
        // other.
        mappletInstanceTransformation.Columns = outputColumns;
        mappletInstanceTransformation.InputColumns = inputColumns;
    }
}
