/*
 * Recognizes PowerCenter target instances that write flat files and builds an InfPcFlatFileTarget
 * model for each one. IsApplicable requires the "Target Definition" transformation type and then
 * defers to IsFlatFileTarget, which accepts the instance if its DbdName is "FlatFile" or if its
 * resolved target definition has database type "Flat File". CreateAndConfigure applies the base
 * defaults and resolves the target definition through a lookup service created for the current
 * context. From that definition it builds the columns and copies the flat-file format settings. It
 * then scans the sessions that run the same mapping for writer extensions on this instance, which
 * set the truncate and append flags; this session step runs even when no target definition
 * resolves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel
{
    /// <summary>
    /// Configurator for Informatica PowerCenter Target transformations.
    /// Enumerates into InfPcFlatFileTarget for flat file targets.
    /// </summary>
    [Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    public class InfPcFlatFileTargetConfigurator : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        /// <summary>
        /// Used both for the flat-file Delimited and Repeatable flags and for session attribute
        /// values, and always compared ignoring case.
        /// </summary>
        private const string YesValue = "YES";
        /// <summary>
        /// Session extensions whose Type is not this value, ignoring case and surrounding spaces,
        /// are skipped when reading writer settings.
        /// </summary>
        private const string WriterType = "WRITER";

        // Session-extension attribute name on a flat-file target's writer instance.
        private const string AppendIfExistsAttribute = "Append if Exists";

        /// <summary>
        /// A lookup service is created from this factory on each call, using the context passed in,
        /// rather than being kept in a field.
        /// </summary>
        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

        [ImportingConstructor]
        public InfPcFlatFileTargetConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        }

        public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // Check if this is a Target transformation
            if (!string.Equals(instance.TransformationType.Value?.Value.AsString(), "Target Definition",
                    StringComparison.OrdinalIgnoreCase))
            {
                // A missing transformation type gives null, which fails the case-insensitive
                // comparison.
                return false;
            }

            // Check if the target definition is a flat file
            return IsFlatFileTarget(instance, powrmartLookupServiceFactory.Create(context));
        }

        /// <summary>
        /// Checks DbdName first, so a lookup service is needed only as a fallback; with a null
        /// service, only DbdName can make the result true.
        /// </summary>
        internal static bool IsFlatFileTarget(InfPcInstanceElement instance, IPowrmartLookupService lookupService)
        {
            // DbdName "FlatFile" means flat file
            if (string.Equals(instance.DbdName.Value?.Value.AsString(), "FlatFile", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Otherwise, check the target definition DatabaseType
            if (lookupService == null)
            {
                // With no lookup service, the target definition cannot be read, so the instance
                // counts as not flat-file.
                return false;
            }

            var targetDef = lookupService.GetTargetDefinition(instance);
            if (targetDef == null)
            {
                return false;
            }

            // The definition spells the value with a space ("Flat File"), unlike DbdName's
            // "FlatFile"; both comparisons ignore case.
            return string.Equals(targetDef.DatabaseType.Value.AsString(), "Flat File", StringComparison.OrdinalIgnoreCase);
        }

        public Transformation CreateAndConfigure(InfPcInstanceElement instance,
            InformaticaProjectionContext projectionContext)
        {
            var transformation = new InfPcFlatFileTarget();
            SetupDefaultProperties(instance, transformation, projectionContext);

            var lookupService = powrmartLookupServiceFactory.Create(projectionContext);
            var targetDef = lookupService.GetTargetDefinition(instance);

            // When no definition resolves, TableName, Columns and InputColumns are not set here,
            // but the session writer flags below are still applied.
            if (targetDef != null)
            {
                transformation.TableName = targetDef.Name.Value.AsString();

                // Filter target fields to only those connected in the mapping.
                // If no connected fields are found, include all fields.
                var connectedFieldNames = ConnectedFieldsHelper.GetConnectedFieldNames(lookupService, instance);
                // If the connected set is empty, every field is kept. For example, fields A, B and
                // C with connected names {A, C} give columns A and C, while an empty set gives A,
                // B and C.
                var columns = new List<Column>();
                transformation.InputColumns = new List<Column>();
                foreach (var targetField in targetDef.TargetFields)
                {
                    var fieldName = targetField.Name.Value.AsString();
                    if (connectedFieldNames.Count == 0 || connectedFieldNames.Contains(fieldName))
                    {
                        // An unparsable or empty precision leaves precision at 0 instead of
                        // failing.
                        int.TryParse(targetField.Precision.Value.AsString(), out int precision);
                        var column = new Column
                        {
                            Name = fieldName,
                            DataType = targetField.DataType.Value.AsString() ?? DefaultDataType,
                            Precision = precision,
                        };
                        // The same Column instance goes into both Columns and InputColumns, so a
                        // change to one entry shows up in both lists.
                        columns.Add(column);
                        // Mirror Columns into InputColumns
                        transformation.InputColumns.Add(column);
                    }
                }
                transformation.Columns = columns;

                PopulateFlatFileMetadataFrom(targetDef, transformation);
            }

            // Apply the session writer settings of this target instance.
            PopulateSessionWriterMetadata(instance, transformation, projectionContext);

            return transformation;
        }

        /// <summary>
        /// Copies delimiter, quoting, escape and null-character settings from the definition's
        /// FlatFile element onto the model.
        /// </summary>
        private static void PopulateFlatFileMetadataFrom(InfPcTarget targetDef, InfPcFlatFileTarget transformation)
        {
            var flatFile = targetDef.FlatFile.Value;
            if (flatFile is null)
            {
                // Without a FlatFile element, every format property keeps the value the model
                // already had.
                return;
            }

            transformation.IsDelimited = string.Equals(
                flatFile.Delimited.Value?.Value.AsString(), YesValue, StringComparison.OrdinalIgnoreCase);
            var delimitersValue = flatFile.Delimiters.Value?.Value.AsString();
            // A missing or empty delimiter falls back to a comma.
            transformation.Delimiter = string.IsNullOrEmpty(delimitersValue) ? "," : delimitersValue;
            transformation.CodePage = flatFile.CodePage.Value?.Value.AsString();
            transformation.TextQualifier = flatFile.QuoteCharacter.Value?.Value.AsString();
            transformation.RowDelimiter = flatFile.RowDelimiter.Value?.Value.AsString();
            transformation.EscapeCharacter = flatFile.EscapeCharacter.Value?.Value.AsString();
            // NullCharacter and NullCharType become empty strings when absent, while CodePage,
            // TextQualifier, RowDelimiter and EscapeCharacter stay null.
            transformation.NullCharacter = flatFile.NullCharacter.Value?.Value.AsString() ?? string.Empty;
            transformation.NullCharType = flatFile.NullCharType.Value?.Value.AsString() ?? string.Empty;
            transformation.IsNullCharacterRepeatable = string.Equals(
                flatFile.Repeatable.Value?.Value.AsString(), YesValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matches sessions by mapping name, then picks their writer extensions whose instance name
        /// equals this target's name. Both comparisons trim and ignore case.
        /// </summary>
        private static void PopulateSessionWriterMetadata(
            InfPcInstanceElement instance,
            InfPcFlatFileTarget transformation,
            InformaticaProjectionContext context)
        {
            var mappingName = context.PipelineContainer.GetName();
            if (string.IsNullOrWhiteSpace(mappingName))
            {
                // Without a mapping name, no session can be matched, so both flags keep their
                // defaults.
                return;
            }

            var instanceName = instance.Name.Value.AsString()?.Trim();
            if (string.IsNullOrWhiteSpace(instanceName))
            {
                return;
            }

            // Sessions inside workflows are combined with folder-level sessions, so either kind
            // can supply writer settings.
            var allSessions = context.Folder.Workflows
                .SelectMany(w => w.Sessions)
                .Concat(context.Folder.Sessions);

            foreach (var session in allSessions.Where(s =>
                         string.Equals(s.MappingName.Value.AsString()?.Trim(), mappingName, StringComparison.OrdinalIgnoreCase)))
            {
                foreach (var se in session.SessionExtensions)
                {
                    if (!string.Equals(se.Type.Value?.AsString()?.Trim(), WriterType, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    if (!string.Equals(se.SInstanceName.Value?.AsString()?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // TruncateTarget is set only when the extension both truncates and uses the
                    // insert method.
                    if (Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.InfPcRecordedSessionExtractor.IsWriterTruncateAny(se)
                        && Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.InfPcRecordedSessionExtractor.IsMethodInsert(se))
                    {
                        transformation.TruncateTarget = true;
                    }

                    // Only attributes that are not partition-scoped are considered.
                    foreach (var attr in se.Attributes)
                    {
                        // Partition-scoped attributes are skipped, so only instance-wide values
                        // can set AppendIfExists.
                        if (attr.PartitionName.HasValue)
                        {
                            continue;
                        }
                        var attrName = attr.Name?.Value?.AsString()?.Trim();
                        var attrValue = attr.Value?.Value?.AsString()?.Trim();
                        if (string.Equals(attrName, AppendIfExistsAttribute, StringComparison.OrdinalIgnoreCase)
                            && string.Equals(attrValue, YesValue, StringComparison.OrdinalIgnoreCase))
                        {
                            // There is no early exit, and both flags are only ever set to true, so
                            // a second matching session or attribute cannot clear them.
                            transformation.AppendIfExists = true;
                        }
                    }
                }
            }
        }
    }
}
