/*
 * Maps a flat file destination component onto an SsisFlatFileDestinationTransformation when its
 * Overwrite property is not "true"; the overwrite case goes to a subclass that reuses
 * CreateAndConfigureDestination. Building the transformation sets the defaults and input columns,
 * then resolves the connection manager from the first component connection. The target is named
 * after that manager, and format, qualifier and delimiter settings are copied from its object
 * data. ResolveConnectionManager tries the colon-stripped ID first, then that ID prefixed with the
 * executable's DTSID.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.IO;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class SsisFlatFileDestinationConfigurator : SsisDestinationConfiguratorBase, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
    {
        private const string NotFoundMessage = "CONNECTION_MANAGER_NAME_WAS_NOT_FOUND";

        protected readonly ISsisConnectionManagerService ConnectionManagerService;

        [ImportingConstructor]
        public SsisFlatFileDestinationConfigurator(ISsisConnectionManagerService connectionManagerService)
        {
            ConnectionManagerService = connectionManagerService;
        }

        public virtual ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public virtual bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        {
            var isFlatFile = pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.FlatFileDestination";
            if (!isFlatFile)
                return false;

            // The property name must match exactly, while the value is compared in lower case; a
            // missing property gives null, so this configurator applies and the overwrite subclass
            // does not.
            var overwriteValue = pipelineElement.Properties
                .FirstOrDefault(p => p.Name.Value.AsString() == "Overwrite")
                ?.TextContents.Value.AsString()?.ToLowerInvariant();

            return overwriteValue != "true";
        }

        public virtual Models.Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
        {
            return CreateAndConfigureDestination(source, context, overwrite: false);
        }

        protected SsisFlatFileDestinationTransformation CreateAndConfigureDestination(DtsxComponent source, SsisProjectionContext context, bool overwrite)
        {
            var transformation = new SsisFlatFileDestinationTransformation
            {
                Overwrite = overwrite,
                TruncateTarget = overwrite
            };
            SetupDefaultProperties(source, transformation);
            ProcessInputColumns(source, transformation, context, true, true);

            // Requires at least one connection: First throws InvalidOperationException when the
            // component has none.
            var connection = source.Connections.First();
            var relatedConnectionManager = ResolveConnectionManager(connection, context);
            transformation.TableName = GetTableName(relatedConnectionManager);
            PopulateLandBindProperties(context, relatedConnectionManager, transformation);

            return transformation;
        }

        private static void PopulateLandBindProperties(
            SsisProjectionContext context,
            DtsxExecutableConnectionManager? relatedConnectionManager,
            SsisFlatFileDestinationTransformation transformation)
        {
            // Falls back to the input file name without its extension, e.g. "Load.dtsx" gives
            // "Load", and to UnknownPackage when that is blank.
            transformation.PackageName = context.ScopedPackageName ?? Path.GetFileNameWithoutExtension(context.InputFileName);
            if (string.IsNullOrWhiteSpace(transformation.PackageName))
                transformation.PackageName = "UnknownPackage";

            // Without a resolved manager, only the package name and the unresolved flag are set.
            if (relatedConnectionManager is null)
            {
                transformation.IsConnectionManagerResolved = false;
                return;
            }

            transformation.ConnectionManagerCreationName = relatedConnectionManager.CreationName.Value.AsString() ?? string.Empty;

            // Format, qualifier and delimiters all come from the object-data connection manager,
            // so without it they are left untouched.
            if (!relatedConnectionManager.ObjectData.ConnectionManager.HasValue)
                return;

            transformation.HasConnectionManagerObjectData = true;
            DtsxConnectionManager connectionManager = relatedConnectionManager.ObjectData.ConnectionManager.Value;
            // Format becomes Delimited when absent; ColumnNamesInFirstDataRow is true only for the
            // text True in any letter case.
            transformation.Format = connectionManager.Format.Value?.AsString() ?? "Delimited";
            transformation.ColumnNamesInFirstDataRow = string.Equals(
                connectionManager.ColumnNamesInFirstDataRow.Value?.AsString(),
                "True",
                StringComparison.OrdinalIgnoreCase);

            var textQualifierString = SsisEncodingUtils.Decode(connectionManager.TextQualifier.Value?.AsString() ?? string.Empty);
            // Only a qualifier that decodes to exactly one character is used; empty or longer
            // values leave FieldOptionallyEnclosedBy untouched.
            if (textQualifierString is { Length: 1 })
                transformation.FieldOptionallyEnclosedBy = textQualifierString;

            // Holds the column delimiters in column order with empty ones dropped. The first
            // serves as the field delimiter and the last as the record delimiter, so with a single
            // column both come from the same entry.
            List<string> orderedDelimiters = connectionManager.FlatFileColumns
                .Select(column => column.ColumnDelimiter.Value?.AsString() ?? string.Empty)
                .Where(delimiter => !string.IsNullOrEmpty(delimiter))
                .ToList();

            if (orderedDelimiters.Count == 0)
                return;

            // Example: delimiters that decode to ",", "," and a carriage return plus line feed
            // give a field delimiter of "," and a record delimiter of the escaped text \r\n.
            var decodedField = SsisEncodingUtils.Decode(orderedDelimiters[0]);
            if (!string.IsNullOrEmpty(decodedField))
                transformation.FieldDelimiter = decodedField;

            transformation.RecordDelimiter = DecodeRecordDelimiter(orderedDelimiters[^1]);
        }

        /// <summary>
        /// Turns control characters into backslash escape text, e.g. a carriage return plus line
        /// feed becomes the four characters \r\n. A lone line feed or an empty decode gives null,
        /// and anything else passes through decoded.
        /// </summary>
        private static string? DecodeRecordDelimiter(string encoded)
        {
            var decoded = SsisEncodingUtils.Decode(encoded);
            return decoded switch
            {
                "\n" => null,
                "\r\n" => "\\r\\n",
                "\r" => "\\r",
                "\t" => "\\t",
                "" => null,
                _ => decoded
            };
        }

        protected string GetTableName(DtsxComponentConnection connection, SsisProjectionContext context)
        {
            var relatedConnectionManager = ResolveConnectionManager(connection, context);
            return GetTableName(relatedConnectionManager);
        }

        /// <summary>
        /// Uses the manager's object name, or the placeholder text when the manager or its name is
        /// missing.
        /// </summary>
        protected static string GetTableName(DtsxExecutableConnectionManager? connectionManager)
        {
            return connectionManager?.ObjectName.Value?.Value.AsString() ?? NotFoundMessage;
        }

        /// <summary>
        /// Returns null for a blank ID; otherwise tries the ID up to its first colon, then
        /// "{ExecutableDtsid}:{id}", e.g. "CM:x" in executable "E" tries "CM" then "E:CM".
        /// </summary>
        protected DtsxExecutableConnectionManager? ResolveConnectionManager(DtsxComponentConnection connection, SsisProjectionContext context)
        {
            var rawConnectionManagerId = connection.ConnectionManagerID.Value?.Value.AsString();
            if (string.IsNullOrWhiteSpace(rawConnectionManagerId))
                return null;

            var connectionManagerId = rawConnectionManagerId.Split(':')[0];
            var localConnectionKey = (context.ExecutableDtsid ?? string.Empty) + ":" + connectionManagerId;

            return ConnectionManagerService.GetConnectionManager(connectionManagerId) ??
                   ConnectionManagerService.GetConnectionManager(localConnectionKey);
        }
    }
}
