/*
 * Turns an SSIS flat file source component into a FlatFileSourceTransformation. CreateAndConfigure
 * drives the flow: base defaults and output columns first, then package identity taken from the
 * input file path, then component properties, then the connection manager, then per-column
 * conversions, and last the error output. The connection manager is found through the scoped
 * resolver and read into connection facts, and values missing from its data fall back to the
 * constants declared here. BuildColumnConversions is public and static, so it uses no instance
 * state.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Configures transformations for SSIS Microsoft.FlatFileSource components.
/// Captures the column conversions, component properties and flat file connection
/// manager settings of the source.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisFlatFileSourceConfigurator
    : SsisFlatFileConfiguratorBase, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Used when the input path yields no file name, for example an empty path or one ending in a
    /// separator.
    /// </summary>
    private const string DefaultPackageName = "UnknownPackage";

    private const string RetainNullsProperty = "RetainNulls";
    private const string FileNameColumnNameProperty = "FileNameColumnName";
    /// <summary>
    /// Fallback text qualifier when the connection data gives none; like DefaultHeaderRowDelimiter,
    /// it is kept in SSIS encoded form.
    /// </summary>
    private const string SsisEncodedNone = "_x003C_none_x003E_";
    private const string DefaultFormat = "Delimited";
    private const string DefaultHeaderRowDelimiter = "_x000D__x000A_";

    /// <summary>
    /// Output types that are treated as string types: these keep their length,
    /// all others keep their precision and scale instead.
    /// </summary>
    private static readonly HashSet<string> StringOutputTypes =
        new(StringComparer.OrdinalIgnoreCase) { "STR", "WSTR" };

    /// <summary>
    /// A null result from this resolver marks the source as unresolved, and the source then gets no
    /// connection or file settings.
    /// </summary>
    private readonly ISsisScopedConnectionManagerResolver connectionManagerResolver;
    /// <summary>
    /// Created here rather than injected; it turns a resolved connection manager into facts: ids,
    /// name, property expressions and file data.
    /// </summary>
    private readonly SsisFlatFileConnectionManagerReader connectionManagerReader = new();

    [ImportingConstructor]
    public SsisFlatFileSourceConfigurator(
        ISsisConnectionManagerService connectionManagerService,
        ISsisScopedConnectionManagerResolver connectionManagerResolver)
        : base(connectionManagerService)
    {
        this.connectionManagerResolver = connectionManagerResolver;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Exact, case-sensitive match on the component class id.
    /// </summary>
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.FlatFileSource";
    }

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var transformation = new FlatFileSourceTransformation();

        SetupDefaultProperties(source, transformation);
        // Both flags ask the base class to fill columns and output columns; BuildColumnConversions
        // later reads the same outputs on its own.
        ProcessOutputColumns(source, transformation, context, fillColumns: true, fillOutputColumns: true);

        // For example, an input of C:\pkgs\Load.dtsx gives the package name Load, while
        // PackagePath keeps the full path.
        transformation.PackageName = ExtractPackageName(context.InputFileName);
        transformation.ScopedPackageName = context.ScopedPackageName;
        transformation.PackagePath = context.InputFileName;
        transformation.ProjectScope = SsisFlatFileConnectionManagerReader.ExtractProjectScope(context.InputFileName);

        PopulateComponentProperties(source, transformation);
        PopulateConnectionManagerProperties(source, context, transformation);

        transformation.ColumnConversions.AddRange(BuildColumnConversions(source));

        ConfigureErrorOutput(source, context, transformation);

        return transformation;
    }

    /// <summary>
    /// Builds one conversion per output column across all non-error outputs, in output order and
    /// then column order. Outputs without columns add nothing, so a source with none returns an
    /// empty list. The source type is always WSTR, and the target type is the column's own SSIS
    /// data type.
    /// </summary>
    public static List<ColumnConversion> BuildColumnConversions(DtsxComponent source)
    {
        var conversions = new List<ColumnConversion>();

        foreach (var output in source.Outputs.Where(output => !(bool)output.IsErrorOut))
        {
            if (!output.OutputColumns.HasValue)
            {
                continue;
            }

            // External metadata provides the flat file header label for output columns whose
            // Name differs from it. ExternalMetadataColumnId on the OutputColumn links it
            // back to its label here.
            var externalMetadataLabels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            if (output.ExternalMetadataColumns.HasValue)
            {
                foreach (var metaColumn in output.ExternalMetadataColumns.Value.Columns)
                {
                    // TryAdd keeps the first label for a repeated RefId. A missing name becomes
                    // empty, which the column loop then treats as no label.
                    externalMetadataLabels.TryAdd(
                        metaColumn.RefId.Value.AsString(),
                        metaColumn.Name.Value?.Value.AsString() ?? string.Empty);
                }
            }

            foreach (var col in output.OutputColumns.Value.Columns)
            {
                var name = col.Name.Value?.Value.AsString() ?? string.Empty;

                var externalMetadataId = col.ExternalMetadataColumnId.Value?.Value.AsString();
                // The header label replaces the column Name only when the link exists and the
                // label is non-empty. For example, a column named Column 0 linked to the label
                // CustomerId becomes CustomerId for the name, source name and target name.
                if (externalMetadataId != null
                    && externalMetadataLabels.TryGetValue(externalMetadataId, out var headerLabel)
                    && headerLabel.Length > 0)
                {
                    name = headerLabel;
                }

                var ssisDataType = col.DataType.Value?.Value.AsString() ?? string.Empty;

                var cc = new ColumnConversion
                {
                    Name = name,
                    SourceName = name,
                    SourceType = "WSTR",
                    TargetName = name,
                    TargetType = ssisDataType,
                    TargetCodePage = col.CodePage.Value?.Value.AsString(),
                    ErrorRowDisposition = col.ErrorRowDisposition.Value?.Value.AsString(),
                    TruncationRowDisposition = col.TruncationRowDisposition.Value?.Value.AsString(),
                };

                // The check ignores case, so str and WSTR both keep only Length. Any other type,
                // including an empty one, takes precision and scale instead, with TargetLength
                // explicitly null.
                if (StringOutputTypes.Contains(ssisDataType))
                {
                    cc.TargetLength = col.Length.Value?.Value.AsString();
                }
                else
                {
                    cc.TargetLength = null;
                    cc.TargetPrecision = col.Precision.Value?.Value.AsString();
                    cc.TargetScale = col.Scale.Value?.Value.AsString();
                }

                conversions.Add(cc);
            }
        }

        return conversions;
    }

    /// <summary>
    /// Records the error output of this source when a path starts from it.
    /// </summary>
    private static void ConfigureErrorOutput(DtsxComponent source, SsisProjectionContext context, FlatFileSourceTransformation transformation)
    {
        // Only the first error output is considered.
        var errorOutput = source.Outputs.FirstOrDefault(output => (bool)output.IsErrorOut);

        if (errorOutput is null)
        {
            return;
        }

        var errorOutputRefId = errorOutput.RefId.Value.AsString();

        // Of the paths leaving this component, only one whose start id equals the error output's
        // RefId counts; if there is none, ErrorOutputRefId stays unset.
        if (context.GetPathsWithStartComponent(source.RefId.Value.AsString()).Any(
                path => path.StartId.Value?.Value.AsString() == errorOutputRefId))
        {
            transformation.ErrorOutputRefId = errorOutputRefId;
        }
    }

    private static string ExtractPackageName(string inputFileName)
    {
        var name = Path.GetFileNameWithoutExtension(inputFileName);
        return string.IsNullOrWhiteSpace(name) ? DefaultPackageName : name;
    }

    private void PopulateComponentProperties(DtsxComponent source, FlatFileSourceTransformation transformation)
    {
        var retainNullsValue = GetComponentProperty(source, RetainNullsProperty);
        // True only for the text true in any letter case; a missing property or any other value
        // gives false.
        transformation.RetainNulls = string.Equals(retainNullsValue, "true", StringComparison.OrdinalIgnoreCase);

        var fileNameColumnNameRaw = GetComponentProperty(source, FileNameColumnNameProperty)?.Trim();
        // Trimmed first, so a blank or missing value becomes null rather than an empty string.
        transformation.FileNameColumnName = string.IsNullOrWhiteSpace(fileNameColumnNameRaw) ? null : fileNameColumnNameRaw;
    }

    private void PopulateConnectionManagerProperties(DtsxComponent source, SsisProjectionContext context, FlatFileSourceTransformation transformation)
    {
        // Only the first connection is used. With no connection, or with a blank manager id, every
        // connection field keeps its default.
        var connection = source.Connections.FirstOrDefault();
        if (connection == null)
        {
            return;
        }

        var connectionRefId = connection.ConnectionManagerID.Value?.Value.AsString();
        if (string.IsNullOrWhiteSpace(connectionRefId))
        {
            return;
        }

        // "Package.ConnectionManagers[FlatFile3]:external" -> "Package.ConnectionManagers[FlatFile3]"
        var cmDtsId = connectionRefId.Split(':')[0];

        // A missing executable id is passed as empty, and the stripped manager id fills both list
        // arguments and the single id argument.
        var executableDtsId = context.ExecutableDtsid ?? string.Empty;
        var connectionManager = connectionManagerResolver.Resolve(
            context.InputFileName,
            executableDtsId,
            [cmDtsId],
            [cmDtsId],
            cmDtsId,
            context.InputFileName);

        if (connectionManager == null)
        {
            // Returning here skips the expressions and file data, so only this flag records the
            // failed lookup.
            transformation.IsConnectionManagerResolved = false;
            return;
        }

        var connectionFacts = connectionManagerReader.Read(connectionManager, connectionRefId);

        transformation.IsProjectLevelConnection = connectionFacts.IsProjectLevelConnection;
        transformation.ConnectionManagerDtsId = connectionFacts.DtsId;
        transformation.ConnectionManagerName = connectionFacts.Name;
        transformation.ConnectionManagerCreationName = connectionFacts.CreationName;

        foreach (var (propertyName, expression) in connectionFacts.PropertyExpressions)
        {
            // Indexer assignment replaces any existing expression stored for the same property.
            transformation.PropertyExpressions[propertyName] = expression;
        }

        // The file name expression is pre-resolved only when the connection string expression is
        // not a runtime path and TryCreate accepts it. Tokens are looked up in the context
        // definitions, and an unknown token yields null.
        var pathExpr = SsisPathExpressionUtils.GetConnectionStringExpression(transformation.PropertyExpressions);
        if (!SsisPathExpressionUtils.IsRuntimeLandPath(pathExpr)
            && SsisFileNameExpression.TryCreate(pathExpr,
                    token => context.AllDefinitions.Find(token)?.Value?.ToString(),
                    out var preResolvedFileNameExpression))
        {
            transformation.FileNameExpression = preResolvedFileNameExpression;
        }

        // Without file data, only the connection identity and expressions are set.
        var data = connectionFacts.Data;
        if (data == null)
        {
            return;
        }

        // Absent strings fall back to empty or to the constants above, and nullable numbers
        // overwrite the transformation's values only when present.
        transformation.ConnectionString = data.ConnectionString ?? string.Empty;
        transformation.Format = data.Format ?? DefaultFormat;
        transformation.TextQualifier = data.TextQualifier ?? SsisEncodedNone;
        if (data.CodePage.HasValue) transformation.CodePage = data.CodePage.Value;
        if (data.LocaleId.HasValue) transformation.LocaleId = data.LocaleId.Value;
        transformation.ColumnNamesInFirstDataRow = data.ColumnNamesInFirstDataRow;
        if (data.HeaderRowsToSkip.HasValue) transformation.HeaderRowsToSkip = data.HeaderRowsToSkip.Value;
        transformation.HeaderRowDelimiter = data.HeaderRowDelimiter ?? DefaultHeaderRowDelimiter;
        if (data.DataRowsToSkip.HasValue) transformation.DataRowsToSkip = data.DataRowsToSkip.Value;
        transformation.Unicode = data.Unicode;

        // Flat file columns are appended in the reader's order.
        transformation.FlatFileColumns.AddRange(data.Columns);

        // Delimiters come from the first and last column entries; empty values leave the
        // transformation's existing delimiters in place.
        if (!string.IsNullOrEmpty(data.FirstColumnDelimiter))
            transformation.ColumnDelimiter = data.FirstColumnDelimiter;

        if (!string.IsNullOrEmpty(data.LastColumnDelimiter))
            transformation.RowDelimiter = data.LastColumnDelimiter;
    }

    private static string? GetComponentProperty(DtsxComponent component, string propertyName)
    {
        // Matches the property name ignoring case and takes the first hit. With no such property,
        // null goes to StripQuotes.
        var raw = component.Properties
            .FirstOrDefault(p => string.Equals(p.Name.Value.AsString(), propertyName, StringComparison.OrdinalIgnoreCase))
            ?.TextContents.Value.AsString();
        return EtlIdentifierQuoting.StripQuotes(raw);
    }
}
