/*
 * Recognizes PowerCenter Custom Transformation instances whose definition uses the SQL Transform
 * template, and builds an InfPcSqlTransformation from each one. IsApplicable and
 * CreateAndConfigure each create a lookup service for the projection context and resolve the
 * instance's definition through it. CreateAndConfigure then reads the query text and mode from the
 * definition's metadata extensions and copies its ports into column lists. It also collects the
 * tilde variables in the decoded query and records which status output ports are wired to other
 * instances. Tilde extraction must run after ConfigureMetadata, because it reads the SqlQuery that
 * step assigns.
 */
using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Transformations = Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    public class InfPcSqlTransformConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        private const string SqlQueryExtension = "SQL_Query";
        private const string SqlModeExtension = "SQL_Mode";
        /// <summary>
        /// Only this exact SQL_Mode value selects Script mode; any other value, including the empty
        /// string used for a missing value, gives Query mode.
        /// </summary>
        private const string ScriptModeValue = "1";

        /// <summary>
        /// These are the only port names RecordDownstreamStatusPorts looks for, so a connector
        /// leaving any other port is never recorded as a status port.
        /// </summary>
        private static readonly string[] StatusOutputPorts = new[] { "SQLError", "NumRowsAffected" };

        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

        [ImportingConstructor]
        public InfPcSqlTransformConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        }

        public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // Ordinal, case-sensitive comparison; a missing transformation type yields null, fails
            // the check and rejects the instance.
            if (instance.TransformationType.Value?.Value.AsString() != InfPcTransformationTypes.CustomTransformation)
                return false;

            // Without a resolved definition there is no template name to inspect, so the instance
            // is rejected instead of being configured.
            if (!powrmartLookupServiceFactory.Create(context).TryGetTransformationDefinition(instance, out var transformationDef, out var _))
                return false;

            return transformationDef.TemplateName.Value?.Value.AsString()
                == InfPcTransformationTypes.SqlTransform;
        }

        public Transformation CreateAndConfigure(
            InfPcInstanceElement instance,
            InformaticaProjectionContext projectionContext)
        {
            var transformation = new InfPcSqlTransformation();
            // Defaults are applied before the lookup, so when the definition can't be resolved the
            // caller still gets a transformation with its default properties, just without query,
            // ports or variables.
            SetupDefaultProperties(instance, transformation, projectionContext);

            var powrmartLookupService = powrmartLookupServiceFactory.Create(projectionContext);
            if (powrmartLookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var name))
            {
                transformation.DeclarationName = name;
                ConfigureMetadata(transformation, transformationDef);
                ConfigurePorts(transformation, transformationDef);
                // Reads the SqlQuery set by ConfigureMetadata just above; with no SQL_Query
                // extension the query stays unset and Extract treats null as empty, adding
                // nothing.
                transformation.MutableTildeVariables.AddRange(
                    InfPcSqlTransformTildeVariables.Extract(transformation.SqlQuery));
                RecordDownstreamStatusPorts(transformation, instance, projectionContext);
            }

            return transformation;
        }

        /// <summary>
        /// Extensions are applied in definition order, so a later extension with the same name
        /// overwrites an earlier one; names other than the two constants are ignored.
        /// </summary>
        private static void ConfigureMetadata(
            InfPcSqlTransformation transformation,
            InfPcTransformation transformationDef)
        {
            foreach (var metadata in transformationDef.MetadataExtensions)
            {
                var name = metadata.Name.Value.AsString();
                var value = metadata.Value.Value.AsString() ?? string.Empty;
                switch (name)
                {
                    case SqlQueryExtension:
                        // HTML entities are decoded first, so the terminator check below sees real
                        // characters rather than their encoded forms.
                        transformation.SqlQuery = NormalizeDesignerEscapedTerminator(
                            WebUtility.HtmlDecode(value));
                        break;
                    case SqlModeExtension:
                        transformation.SqlMode = value == ScriptModeValue
                            ? SqlTransformMode.Script
                            : SqlTransformMode.Query;
                        break;
                }
            }
        }

        /// <summary>
        /// Removes the backslash from a trailing backslash-semicolon pair and leaves everything
        /// else, including trailing whitespace, as it is. Example: "SELECT 1\;  " trims to 10
        /// characters, so the index is 9; sql[9] is ';' and sql[8] is '\', and removing index 8
        /// gives "SELECT 1;  ". Only the last pair is touched, and an empty string (index -1) comes
        /// back unchanged.
        /// </summary>
        private static string NormalizeDesignerEscapedTerminator(string sql)
        {
            var lastNonWhitespace = sql.TrimEnd().Length - 1;
            if (lastNonWhitespace > 0
                && sql[lastNonWhitespace] == ';'
                && sql[lastNonWhitespace - 1] == '\\')
            {
                return sql.Remove(lastNonWhitespace - 1, 1);
            }
            return sql;
        }

        /// <summary>
        /// For each status port, scans every connector in the pipeline container and matches the
        /// source instance name and source field case-insensitively. Each port name is added at
        /// most once, however many connectors leave it.
        /// </summary>
        private static void RecordDownstreamStatusPorts(
            InfPcSqlTransformation transformation,
            InfPcInstanceElement instance,
            InformaticaProjectionContext projectionContext)
        {
            var instanceName = instance.Name.Value.AsString();
            foreach (var port in StatusOutputPorts)
            {
                var isConnected = projectionContext.PipelineContainer.GetConnectors().Any(connector =>
                    string.Equals(connector.FromInstance.Value.AsString(), instanceName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(connector.FromField.Value.AsString(), port, StringComparison.OrdinalIgnoreCase));
                if (isConnected)
                {
                    transformation.MutableDownstreamStatusPorts.Add(port);
                }
            }
        }

        /// <summary>
        /// The same Column object is shared by the lists it joins: an input-output port lands in
        /// OutputColumns, InputColumns and Columns, and every field lands in Columns. Definition
        /// order is kept in all three.
        /// </summary>
        private static void ConfigurePorts(InfPcSqlTransformation transformation, InfPcTransformation transformationDef)
        {
            foreach (var field in transformationDef.TransformFields)
            {
                var column = CreateColumnWithPrecision(field, includeLocalPorts: false);
                if (IsOutputField(field) || IsInputOutputField(field))
                {
                    transformation.OutputColumns.Add(column);
                }

                if (IsInputField(field) || IsInputOutputField(field))
                {
                    transformation.InputColumns.Add(column);
                }

                transformation.Columns.Add(column);
            }
        }
    }
