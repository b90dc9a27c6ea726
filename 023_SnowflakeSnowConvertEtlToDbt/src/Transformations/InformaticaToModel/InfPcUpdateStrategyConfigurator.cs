/*
 * Builds the model for PowerCenter "Update Strategy" instances. The instance's own definition
 * supplies the columns, the strategy expression and the forward-rejected flag. Surrounding mapping
 * and session data decide whether the step can be optimized for a direct target and whether
 * sessions override it. If the lookup service finds no definition, the object is still returned
 * with only its default properties and the flags computed afterwards.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.InformaticaPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel
{
    [Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    public class InfPcUpdateStrategyConfigurator : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        /// <summary>
        /// Attribute names are compared case-insensitively in ConfigureUpdateStrategyProperties.
        /// </summary>
        private const string UpdateStrategyExpressionAttribute = "Update Strategy Expression";
        private const string ForwardRejectedRowsAttribute = "Forward Rejected Rows";
        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

        [ImportingConstructor]
        public InfPcUpdateStrategyConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        }

        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // When TransformationType has no value, the comparison is against null and returns
            // false.
            return "Update Strategy".Equals(instance.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase);
        }

        public Transformation CreateAndConfigure(
            InfPcInstanceElement instance,
            InformaticaProjectionContext projectionContext)
        {
            var updateStrategyTransformation = new UpdateStrategyTransformation();

            // Defaults go in first so that the definition-based configuration below can overwrite
            // them.
            SetupDefaultProperties(instance, updateStrategyTransformation, projectionContext);

            var lookupService = powrmartLookupServiceFactory.Create(projectionContext);
            if (lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName))
            {
                updateStrategyTransformation.DeclarationName = declarationName;

                ConfigureColumns(updateStrategyTransformation, transformationDef);
                ConfigureUpdateStrategyProperties(updateStrategyTransformation, transformationDef);
            }

            // The step is optimized when exactly one Target Definition follows it (the list
            // pattern [_]) and it has no dynamic port reference, or whenever the helper classes it
            // as simple. For example, with two following targets, only the simple check can set
            // the flag.
            updateStrategyTransformation.IsOptimizedForDirectTarget =
                (projectionContext.GetFollowingTransformationOfType(instance, "Target Definition").ToList() is [_]
                    && !UpdateStrategyHelper.IsDynamicPortReference(instance, lookupService))
                || UpdateStrategyHelper.IsSimpleUpdateStrategy(instance, lookupService);

            // Session overrides are only examined when the container is a mapping; other
            // containers leave both override flags at their defaults.
            if (projectionContext.PipelineContainer is InfPcMapping mapping)
            {
                var sessionStrategies = SessionUpdateStrategyDecorator.ResolveUpdateStrategies(projectionContext, mapping);
                // Two or more session strategies set both flags. A single non-data-driven strategy
                // sets only OverridenOnSessions. A single data-driven strategy, or none at all,
                // changes neither flag.
                if (sessionStrategies.Count > 1)
                {
                    updateStrategyTransformation.OverridenOnSessions = true;
                    updateStrategyTransformation.MultipleOverrides = true;
                }
                else if (sessionStrategies.Count == 1 && !UpdateStrategyHelper.IsDataDrivenStrategy(sessionStrategies.First()))
                {
                    updateStrategyTransformation.OverridenOnSessions = true;
                }
            }

            return updateStrategyTransformation;
        }

        private void ConfigureColumns(
            UpdateStrategyTransformation transformation,
            InfPcTransformation transformationDef)
        {
            var allColumns = new List<Column>();
            var inputColumns = new List<Column>();
            var outputColumns = new List<Column>();
            // Deduplication ignores case, so "Id" and "ID" count as the same column and only the
            // first one is kept.
            var alreadyProcessedColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var field in transformationDef.TransformFields)
            {
                // Unnamed fields become an empty name, so only the first unnamed field survives
                // deduplication.
                var fieldName = field.Name.Value.AsString() ?? string.Empty;
                if (!alreadyProcessedColumns.Add(fieldName))
                {
                    // A repeated name skips only that field. Fields after the duplicate are
                    // still processed.
                    continue;
                }

                // A missing or non-numeric precision, such as null or "10a", becomes 0, and a null
                // data type falls back to DefaultDataType.
                var column = new Column
                {
                    Name = fieldName,
                    DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                    Precision = int.TryParse(field.Precision.Value?.AsString(), out var precision) ? precision : 0
                };

                allColumns.Add(column);

                // The two port checks are independent and case-sensitive, so a port type
                // containing both markers puts the column in both the input and output lists.
                var portType = field.PortType.Value.AsString();
                if (portType?.Contains(InputPortType) == true)
                    inputColumns.Add(column);
                if (portType?.Contains(OutputPortType) == true)
                    outputColumns.Add(column);
            }

            // All three lists are replaced outright rather than merged with any earlier contents.
            transformation.Columns = allColumns;
            transformation.InputColumns = inputColumns;
            transformation.OutputColumns = outputColumns;

        }

        private void ConfigureUpdateStrategyProperties(
            UpdateStrategyTransformation transformation,
            InfPcTransformation transformationDef)
        {
            // If an attribute name appears more than once, the last value wins.
            foreach (var attr in transformationDef.TableAttributes)
            {
                var attrName = attr.Name.Value.AsString();
                var attrValue = attr.Value.Value.AsString();

                if (UpdateStrategyExpressionAttribute.Equals(attrName, StringComparison.OrdinalIgnoreCase))
                {
                    transformation.UpdateStrategyExpression = attrValue ?? string.Empty;
                }
                else if (ForwardRejectedRowsAttribute.Equals(attrName, StringComparison.OrdinalIgnoreCase))
                {
                    // Only "NO", in any case, turns forwarding off; a null value or any other text
                    // leaves it on.
                    transformation.ForwardRejectedRows = !"NO".Equals(attrValue, StringComparison.OrdinalIgnoreCase);
                }
            }
        }
    }
}
