using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel
{
    /// <summary>
    /// Transformation configurator for Informatica PowerCenter Input transformations.
    /// Handles input transformation types with their port definitions and properties.
    ///
    /// Input transformations are typically used in reusable transformations where they define
    /// the input interface that is mapped from the calling pipeline elements.
    /// </summary>
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    [Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    public class InputTransformationConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

        [ImportingConstructor]
        public InputTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        }

        /// <summary>
        /// Classifies the configurator kind.
        /// </summary>
        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        /// <summary>
        /// Validates if this configurator should handle the given Input transformation.
        /// </summary>
        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            return instance.TransformationType.Value?.Value.AsString() == "Input Transformation";
        }

        /// <summary>
        /// Creates and configures the Input transformation with its port definitions.
        /// </summary>
        public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
        {
            var transformation = new Snowflake.SnowConvert.EtlToDbt.Models.InputTransformation();

            // Setup basic properties
            SetupDefaultProperties(instance, transformation, projectionContext);

            var lookupService = powrmartLookupServiceFactory.Create(projectionContext);

            // The return value is ignored; a null definition leaves the transformation with only
            // its default properties and no columns.
            lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName);

            if (transformationDef != null)
            {
                transformation.DeclarationName = declarationName;

                // Extract input port definitions
                var allColumns = new List<Column>();
                var inputPorts = new List<Column>();
                var outputColumns = new List<Column>();

                foreach (var transformField in transformationDef.TransformFields)
                {
                    // Missing names become empty strings, and precision or scale that cannot be
                    // parsed become 0, so no port is skipped.
                    var column = new Column
                    {
                        Name = transformField.Name.Value?.AsString() ?? string.Empty,
                        DataType = transformField.DataType.Value?.AsString() ?? DefaultDataType,
                        Precision = int.TryParse(transformField.Precision.Value?.AsString(), out var precision) ? precision : 0,
                        Scale = int.TryParse(transformField.Scale.Value?.Value.AsString(), out var scale) ? scale : 0,
                    };
                    // Every port goes into Columns whatever its type, while only ports with an
                    // output type are exposed as inputs and outputs.
                    allColumns.Add(column);

                    // Ports whose type includes output are exposed as input ports and output columns
                    var portType = transformField.PortType.Value.AsString()?.Trim() ?? string.Empty;
                    // The check is a case-sensitive substring test, so any port type containing
                    // OutputPortType qualifies, not only an exact match.
                    if (portType.Contains(OutputPortType))
                    {
                        // The same Column instance is shared by InputPorts, OutputColumns and
                        // Columns, so a change made through one list shows in the others.
                        inputPorts.Add(column);
                        outputColumns.Add(column);
                    }
                }

                transformation.Columns = allColumns;
                transformation.InputPorts = inputPorts;
                transformation.OutputColumns = outputColumns;
            }

            return transformation;
        }
    }
}
