using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Configures mapplet instance transformations whose mapplet receives its input through Input Transformations.
///
/// It is applicable when the underlying mapplet has input transformations.
///
/// The connectors feeding the instance are bound to the input ports of the mapplet so that
/// the generated macro call receives the upstream columns.
///
/// Example Informatica instance:
/// <![CDATA[
/// <INSTANCE DESCRIPTION="" NAME="MPPLT_ParameterizedMapplet" REUSABLE="YES"
///           TRANSFORMATION_NAME="MPPLT_ParameterizedMapplet" TRANSFORMATION_TYPE="Mapplet"
///           TYPE="MAPPLET" VERSION_NUMBER="1">
///     <ASSOCIATED_SOURCE_INSTANCE NAME="SQ_ParameterizedDataSource" />
/// </INSTANCE>
/// ]]>
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class ParameterizedMappletInstanceConfigurator : BaseMappletInstanceConfigurator
{
    /// <summary>
    /// Port type for output ports in Informatica.
    /// </summary>
    private const string OutputPortType = "OUTPUT";
    [ImportingConstructor]
    public ParameterizedMappletInstanceConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        : base(powrmartLookupServiceFactory) { }

    /// <summary>
    /// The kind of configurator.
    /// </summary>
    public override ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Creates and configures a ParameterizedMappletInstanceTransformation from the Informatica instance.
    /// </summary>
    /// <param name="instance">The Informatica mapplet instance element.</param>
    /// <param name="projectionContext">The projection context for accessing other models.</param>
    /// <returns>A configured ParameterizedMappletInstanceTransformation.</returns>
    public override Models.Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
    {
        var transformation = new ParameterizedMappletInstanceTransformation();

        // Setup default properties
        SetupDefaultProperties(instance, transformation, projectionContext);

        // Get the instance name
        var instanceName = instance.Name.Value.AsString() ?? string.Empty;

        // Resolve the underlying mapplet name and folder
        var (mappletName, mappletFolder) = ResolveMappletNameAndFolder(instanceName, instance, projectionContext);

        // The unformatted names are kept for the definition lookups, while the DDL-formatted names
        // are what the generated macro call uses.
        transformation.DeclaringDefinitionName = mappletName;
        transformation.DeclaringFolderName = mappletFolder;
        transformation.MappletName = InfPcNameUtilities.GetFormattedFullNameForDdl(mappletName);
        transformation.FolderName = InfPcNameUtilities.GetFormattedFullNameForDdl(mappletFolder);

        // Output columns are resolved from the mapplet name and folder before input bindings, so
        // they do not depend on the instance having any connectors.
        ConfigureOutputColumns(transformation, mappletName, mappletFolder, projectionContext);

        // Get the mapplet definition
        var mapplet = FindMapplet(mappletName, mappletFolder, projectionContext);

        CollectInputBindings(transformation, instance, mapplet, projectionContext);

        return transformation;
    }

    /// <summary>
    /// Determines if this configurator is applicable for the given mapplet.
    /// </summary>
    /// <param name="mapplet">The underlying mapplet.</param>
    /// <returns><see langword="true"/> if the mapplet has input transformations; otherwise, <see langword="false"/>.</returns>
    protected override bool IsApplicableForMapplet(InfPcMapplet mapplet)
    {
        return mapplet.HasInputTransformations();
    }

    /// <summary>
    /// Builds one binding per Input Transformation of the mapplet and keys it by that
    /// transformation's name. Ports are matched to connectors by name, ignoring case.
    /// </summary>
    private void CollectInputBindings(
        ParameterizedMappletInstanceTransformation mappletInstanceTransformation,
        InfPcInstanceElement instance,
        InfPcMapplet mapplet,
        InformaticaProjectionContext context)
    {
        var lookupService = PowrmartLookupServiceFactory.Create(context);
        var connectors = lookupService.GetConnectorsToInstance(instance).ToList();

        // An instance with no incoming connectors gets no input bindings at all, so no EWI is
        // raised for its unconnected ports.
        if (!connectors.Any())
        {
            return;
        }

        var nodeName = instance.Name.GetName();

        // Find all Input Transformations within the mapplet
        var inputTransformations = mapplet.GetTransformations()
            .Where(t => string.Equals(t.Type.Value?.AsString(), "Input Transformation", StringComparison.OrdinalIgnoreCase))
            .ToList();

        foreach (var inputTransformation in inputTransformations)
        {
            var inputElementName = inputTransformation.Name.GetName();

            var binding = new MacroInputBinding();
            var columnMappings = new Dictionary<string, string?>();
            foreach (var outputField in inputTransformation.TransformFields
                         .Where(f => f.PortType.Value.AsString()?.Contains(OutputPortType) ?? false)
                         .ToList())
            {
                var inputPortName = outputField.Name.Value.AsString() ?? string.Empty;

                // Only the first connector whose target field matches the port is used. Later
                // duplicates for the same port are ignored.
                var connector = connectors
                    .FirstOrDefault(c => c.ToField.Value.AsString()?.Equals(inputPortName, StringComparison.OrdinalIgnoreCase) ?? false);

                if (connector != null)
                {
                    var sourceInstanceName = connector.FromInstance.Value.AsString() ?? string.Empty;
                    var sourcePortName = connector.FromField.Value.AsString() ?? string.Empty;

                    // The binding records a single source: the instance of the first connected
                    // port. A port fed from a different instance still maps its source field name,
                    // but its source instance is not recorded.
                    if (string.IsNullOrEmpty(binding.SourceTransformationName))
                    {
                        binding.SourceTransformationName = sourceInstanceName;
                    }

                    // Use lowercase keys for case-insensitive matching
                    columnMappings[inputPortName.ToLowerInvariant()] = sourcePortName;
                }
                else
                {
                    // An unconnected port is reported once per port, against this instance's node
                    // name.
                    context.EtlAssessmentBuilderForPipelineContainer.RegisterEwi(
                        nodeName,
                        IssueName.EtlUnconnectedOutputMappedToNull,
                        inputPortName);
                    // Keep the mapping with null to preserve parameter order
                    columnMappings[inputPortName.ToLowerInvariant()] = null;
                }
            }

            // Only add binding if we have at least one input port mapping
            if (columnMappings.Any())
            {
                binding.ColumnMappings = columnMappings;

                // Add carry columns that are not being mapped to any input port
                if (context.CarryColumns?.TryGetValue(nodeName, out var carryColumns) == true)
                {
                    // Both sides are compared without regard to case. Carry columns whose alias
                    // equals a bound input port are dropped, because the port already supplies
                    // that column.
                    var mappedInputNames = columnMappings.Keys.ToHashSet(StringComparer.OrdinalIgnoreCase);
                    binding.CarryColumns = carryColumns
                        .Where(carryColumn => !mappedInputNames.Contains(carryColumn.AliasName))
                        .ToList();
                }

                // If two Input Transformations share a name, the later one replaces the earlier
                // binding.
                mappletInstanceTransformation.InputBindings[inputElementName] = binding;
            }
        }
    }
}
