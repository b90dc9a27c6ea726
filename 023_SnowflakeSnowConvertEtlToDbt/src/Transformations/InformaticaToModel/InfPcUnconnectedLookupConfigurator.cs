/*
 * Decides whether a PowerCenter instance is an unconnected lookup this configurator can translate,
 * and builds the matching InfPcUnconnectedLookup model when it is. IsApplicable relies on the
 * base-class match and then checks the matched transformation's table attributes and ports.
 * CreateAndConfigure first lets the base class build the common lookup object. It then resolves
 * the lookup definition through a service made from the injected factory, which supplies the
 * declaration name, the return column and, for flat-file lookups without a SQL override, a
 * flat-file source. It throws if no definition is found.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel
{
    [Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    public class InfPcUnconnectedLookupConfigurator : LookupConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        /// <summary>
        /// Kept here as well as passed to the base constructor, because CreateAndConfigure creates
        /// its own lookup service for each projection context.
        /// </summary>
        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

        [ImportingConstructor]
        public InfPcUnconnectedLookupConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
            : base(powrmartLookupServiceFactory)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        }

        public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // A successful match can still produce a null transformation, so both outcomes reject
            // the instance.
            if (!TryMatchUnconnectedLookup(instance, context, out var transformation) || transformation == null)
            {
                return false;
            }

            var targetTableName = InformaticaProjectionHelper.GetAttributeValue(
                transformation.TableAttributes, LookupTableNameAttribute);
            var sqlOverride = InformaticaProjectionHelper.GetAttributeValue(
                transformation.TableAttributes, SqlOverrideAttribute);
            var isFlatFileSource = string.Equals(
                                      InformaticaProjectionHelper.GetAttributeValue(
                                          transformation.TableAttributes, SourceTypeAttribute),
                                      FlatFileSourceTypeValue,
                                      StringComparison.OrdinalIgnoreCase);

            // A database lookup needs a table name or a SQL override to query from. Flat-file
            // lookups skip this requirement because their data comes from the file source built
            // later.
            if (!isFlatFileSource && string.IsNullOrWhiteSpace(targetTableName) && string.IsNullOrWhiteSpace(sqlOverride))
            {
                return false;
            }

            // Each port type is uppercased before the checks, so "Return" and "RETURN" both match.
            // The instance qualifies if any port is a return port or an output port.
            return transformation.TransformFields.Any(field =>
                field.PortType.Value.AsString().ToUpperInvariant().Contains("RETURN") ||
                field.PortType.Value.AsString().ToUpperInvariant().Contains(OutputPortType));
        }

        public Transformation CreateAndConfigure(InfPcInstanceElement source, InformaticaProjectionContext context)
        {
            // The base helper creates the typed lookup and fills its shared properties, including
            // SqlOverride, which is tested further down.
            var transformation = CreateAndConfigureBase<InfPcUnconnectedLookup>(source, context);
            transformation.DeclaringMappletName = InformaticaProjectionHelper.GetAttributeValue(
                source.TableAttributes,
                "__sc_declaring_mapplet");

            var lookupService = powrmartLookupServiceFactory.Create(context);
            if (lookupService.TryGetTransformationDefinition(source, out var lookupDefinition, out var declarationName))
            {
                transformation.DeclarationName = declarationName;

                // A return port is preferred. Without one, the first output port is used, and
                // First throws if the definition has neither.
                var returnField = lookupDefinition
                    .TransformFields.FirstOrDefault(field => field.PortType.Value.AsString().ToUpperInvariant().Contains("RETURN")) ??
                                  lookupDefinition.TransformFields.First(field =>
                                      field.PortType.Value.AsString().ToUpperInvariant().Contains(OutputPortType));

                transformation.ReturnColumn = InformaticaProjectionHelper.CreateColumn(returnField);

                var sourceType = InformaticaProjectionHelper.GetAttributeValue(
                    lookupDefinition.TableAttributes, SourceTypeAttribute);

                // The flat-file source is only built when no SQL override is present. With an
                // override, the lookup keeps the override and FlatFileSource stays unset.
                if (string.Equals(sourceType, FlatFileSourceTypeValue, StringComparison.OrdinalIgnoreCase) &&
                    string.IsNullOrWhiteSpace(transformation.SqlOverride))
                {
                    transformation.FlatFileSource = InfPcConnectedFlatFileLookupConfigurator.BuildFlatFileSource(
                        transformation, lookupDefinition, context);
                }

                return transformation;
            }

            // Reached only when the lookup service cannot resolve a definition for the instance
            // name.
            throw new InvalidOperationException($"Transformation not found: {source.Name.Value.AsString()}");
        }
    }
}
