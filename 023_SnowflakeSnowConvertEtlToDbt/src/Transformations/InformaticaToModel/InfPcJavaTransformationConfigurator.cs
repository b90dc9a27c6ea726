/*
 * Recognizes PowerCenter custom-transformation instances built from the Java Transformation
 * template and turns each into an InfPcJavaTransformation model. IsApplicable checks for the exact
 * type "Custom Transformation" and then uses the lookup service to resolve the definition and
 * check its template name. CreateAndConfigure applies base defaults. If the definition resolves,
 * it records the declaration name and runs three independent passes over it: table attributes
 * become flags and scope, transform fields become ports and column lists, and metadata extensions
 * in the Java domain become HTML-decoded code snippets. If the definition does not resolve, the
 * model keeps only its defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel
{
    /// <summary>
    /// Configurator for Informatica PowerCenter Java Transformation.
    /// Enumerates into InfPcJavaTransformation.
    /// </summary>
    [Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    public class InfPcJavaTransformationConfigurator : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        /// <summary>
        /// Only metadata extensions in this domain (compared ignoring case) are read as Java
        /// snippets.
        /// </summary>
        private const string JavaTransformDomain = "Java_Transform_Domain";
        private const string IsActiveAttribute = "Is Active";
        private const string TransformationScopeAttribute = "Transformation Scope";
        private const string UpdateStrategyAttribute = "Update Strategy Transformation";
        private const string GenerateTransactionAttribute = "Generate Transaction";
        /// <summary>
        /// Each boolean setting is true only when its table attribute equals this value, ignoring
        /// case.
        /// </summary>
        private const string YesValue = "YES";

        /// <summary>
        /// These extension names are skipped before any decoding; the set ignores case, so "crc" is
        /// skipped as well as "CRC".
        /// </summary>
        private static readonly HashSet<string> BytecodeExtensions = new(StringComparer.OrdinalIgnoreCase)
        {
            "Byte_Code",
            "Byte_Code_Len",
            "Byte_Codes_Inner_Classes",
            "Names_Of_Inner_Classes",
            "Num_of_Inner_Classes",
            "CRC",
            "Enable_High_Precision",
            "Use_Nano_Seconds_In_Datetime",
        };

        // Metadata Extension name constants
        private const string OnInputRowSnippet = "OnInputRow_Method_Snippet";
        /// <summary>
        /// These names are matched by the switch in ConfigureJavaSnippets, which is case-sensitive,
        /// unlike the domain and bytecode checks.
        /// </summary>
        private const string OnEndOfDataSnippet = "OnEndOfData_Method_Snippet";
        private const string OnTransactionSnippet = "OnTransaction_Method_Snippet";
        private const string ImportPackagesSnippet = "Import_Packages_Snippet";
        private const string HelperCodeSnippet = "Helper_Code_Snippet";
        private const string InfaFunctionsSnippet = "Infa_Functions_Snippet";
        private const string JavaClasspathExtension = "Java_Classpath";

        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

        [ImportingConstructor]
        public InfPcJavaTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        }

        public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // Check if TransformationType is "Custom Transformation"
            if (instance.TransformationType.Value?.Value.AsString() != "Custom Transformation")
            {
                // This comparison is ordinal and case-sensitive, so a type spelled with different
                // case does not match.
                return false;
            }

            // Use the shared lookup service to resolve the transformation definition
            var lookupService = powrmartLookupServiceFactory.Create(context);
            if (!lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out _))
            {
                // An unresolvable definition makes the instance not applicable, even though its
                // type matched.
                return false;
            }

            // An exact, case-sensitive match is required; a missing template name yields null and
            // returns false.
            return transformationDef.TemplateName.Value?.Value.AsString() == "Java Transformation";
        }

        public Transformation CreateAndConfigure(InfPcInstanceElement instance,
            InformaticaProjectionContext projectionContext)
        {
            // Create and populate transformation model
            var transformation = new InfPcJavaTransformation();
            // Defaults are applied before the lookup, so the model still has them when the
            // definition cannot be resolved.
            SetupDefaultProperties(instance, transformation, projectionContext);

            var lookupService = powrmartLookupServiceFactory.Create(projectionContext);
            if (lookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName))
            {
                transformation.DeclarationName = declarationName;
                # region Configure Java Transformation Settings and Ports
                // The three passes read separate parts of the definition and write separate
                // properties, so their order does not affect the result.
                ConfigureSettings(transformation, transformationDef);
                ConfigurePorts(transformation, transformationDef);
                ConfigureJavaSnippets(transformation, transformationDef);
                # endregion
            }

            return transformation;
        }

        /// <summary>
        /// A missing attribute yields null, which makes each YES check false; for example, no "Is
        /// Active" attribute gives IsActive false.
        /// </summary>
        private static void ConfigureSettings(InfPcJavaTransformation transformation, InfPcTransformation transformationDef)
        {
            // Is Active
            var isActiveValue = GetTableAttributeValue(transformationDef, IsActiveAttribute);
            transformation.IsActive = YesValue.Equals(isActiveValue, StringComparison.OrdinalIgnoreCase);

            // Transformation Scope
            var scopeValue = GetTableAttributeValue(transformationDef, TransformationScopeAttribute);
            if (!string.IsNullOrEmpty(scopeValue))
            {
                // An empty or missing scope leaves the model's existing TransformationScope
                // unchanged.
                transformation.TransformationScope = scopeValue;
            }

            // Update Strategy Transformation
            var updateStrategyValue = GetTableAttributeValue(transformationDef, UpdateStrategyAttribute);
            transformation.IsUpdateStrategyTransformation = YesValue.Equals(updateStrategyValue, StringComparison.OrdinalIgnoreCase);

            // Generate Transaction
            var generateTransactionValue = GetTableAttributeValue(transformationDef, GenerateTransactionAttribute);
            transformation.GeneratesTransaction = YesValue.Equals(generateTransactionValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds Columns from every transform field and sorts each into the pass-through,
        /// input-only or output-only port lists.
        /// </summary>
        private static void ConfigurePorts(InfPcJavaTransformation transformation, InfPcTransformation transformationDef)
        {
            var allColumns = new List<Column>();
            var inputColumns = new List<Column>();
            foreach (var field in transformationDef.TransformFields)
            {
                // A null name becomes an empty string, and an unparsable precision becomes 0.
                var column = new Column
                {
                    Name = field.Name.Value.AsString() ?? string.Empty,
                    DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                    Precision = int.TryParse(field.Precision.Value?.AsString(), out var cp) ? cp : 0
                };
                // Every field is added to Columns whatever its port type, so a field with an
                // unrecognized type appears only there.
                allColumns.Add(column);

                // Sort the port into its port collection; input ports also go to InputColumns
                // and output ports also go to OutputColumns.
                var portType = field.PortType.Value.AsString()?.Trim() ?? string.Empty;
                // The port type is trimmed and compared exactly. A pass-through port lands in
                // three places: the pass-through list, InputColumns and OutputColumns.
                if (portType == InputOutputPortType)
                {
                    transformation.MutablePassThroughPorts.Add(column);
                    inputColumns.Add(column);
                    // OutputColumns is added to in place, while Columns and InputColumns are
                    // replaced with the new lists after the loop.
                    transformation.OutputColumns.Add(column);
                }
                else if (portType == InputPortType)
                {
                    transformation.MutableInputOnlyPorts.Add(column);
                    inputColumns.Add(column);
                }
                else if (portType == OutputPortType)
                {
                    transformation.MutableOutputOnlyPorts.Add(column);
                    transformation.OutputColumns.Add(column);
                }
            }

            transformation.Columns = allColumns;
            transformation.InputColumns = inputColumns;
        }

        private static void ConfigureJavaSnippets(InfPcJavaTransformation transformation, InfPcTransformation transformationDef)
        {
            foreach (var ext in transformationDef.MetadataExtensions)
            {
                var domain = ext.DomainName.Value?.AsString();
                if (!JavaTransformDomain.Equals(domain, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var extensionName = ext.Name.Value.AsString();
                // Extensions with no name, and the compiled-bytecode entries, are skipped.
                if (string.IsNullOrEmpty(extensionName) || BytecodeExtensions.Contains(extensionName))
                {
                    continue;
                }

                var htmlEncodedValue = ext.Value.Value.AsString() ?? string.Empty;
                // Snippet values are stored HTML-encoded, so "&lt;" becomes "<" before the code is
                // kept.
                var raw = HtmlDecodeMetadataValue(htmlEncodedValue);

                // Names outside these cases are ignored. If a name appears twice, the later
                // extension overwrites the earlier value.
                switch (extensionName)
                {
                    case OnInputRowSnippet:
                        transformation.OnInputRowCode = raw;
                        break;
                    case OnEndOfDataSnippet:
                        transformation.OnEndOfDataCode = raw;
                        break;
                    case OnTransactionSnippet:
                        transformation.OnTransactionCode = raw;
                        break;
                    case ImportPackagesSnippet:
                        transformation.ImportPackagesCode = raw;
                        break;
                    case HelperCodeSnippet:
                        transformation.HelperCode = raw;
                        break;
                    case InfaFunctionsSnippet:
                        transformation.InfaFunctionsCode = raw;
                        break;
                    case JavaClasspathExtension:
                        transformation.JavaClasspath = raw;
                        break;
                }
            }
        }

        /// <summary>
        /// Decodes HTML entities from metadata extension values.
        /// </summary>
        private static string HtmlDecodeMetadataValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // A null or empty value is returned unchanged instead of being passed to
                // HtmlDecode.
                return value;
            }

            return System.Net.WebUtility.HtmlDecode(value);
        }

        private static string GetTableAttributeValue(InfPcTransformation transformationDef, string attributeName)
        {
            // Returns the value of the first attribute whose name matches ignoring case, so later
            // duplicates are ignored. It returns null when TableAttributes is null or nothing
            // matches.
            return transformationDef.TableAttributes?
                .FirstOrDefault(a => attributeName.Equals(a.Name.Value.AsString(), StringComparison.OrdinalIgnoreCase))?
                .Value?.Value.AsString();
        }
    }
}
