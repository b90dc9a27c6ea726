/*
 * Maps an Excel source component onto an SsisExcelSourceTransformation, recording the package,
 * sheet, query settings, connection, and whether any output column redirects error rows.
 * CreateAndConfigure sets the defaults and the package identity, then calls ExtractExcelProperties
 * before the output columns are processed. ExtractExcelProperties reads component properties by
 * case-insensitive name, then hands off to ExtractConnectionInfo and finally
 * DetectRedirectRowDisposition. ExtractConnectionInfo resolves the connection manager through the
 * injected resolver and derives the file name and header setting from its connection string.
 * Property expressions on that same manager supply the connection string expression.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class SsisExcelSourceConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
    {
        private const string ExcelSourceComponentClass = "Microsoft.ExcelSource";
        private const string OpenRowsetPropertyName = "OpenRowset";
        private const string OpenRowsetVariablePropertyName = "OpenRowsetVariable";
        private const string AccessModePropertyName = "AccessMode";
        private const string SqlCommandPropertyName = "SqlCommand";
        private const string SqlCommandVariablePropertyName = "SqlCommandVariable";
        private const string ParameterMappingPropertyName = "ParameterMapping";
        private const string RedirectRowDisposition = "RedirectRow";
        private const string ProjectLevelConnectionPrefix = "Project.ConnectionManagers";
        private const string ConnectionStringPropertyName = "ConnectionString";

        /// <summary>
        /// Captures the HDR value from a connection string, allowing spaces around the equals sign
        /// and any letter case; for example "HDR = no" captures "no".
        /// </summary>
        private static readonly Regex HdrSettingRegex = new Regex(
            @"HDR\s*=\s*(YES|NO)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Injected through the importing constructor and used only by ExtractConnectionInfo to
        /// find the component's connection manager.
        /// </summary>
        private readonly Services.Interfaces.ISsisScopedConnectionManagerResolver connectionManagerResolver;

        [ImportingConstructor]
        public SsisExcelSourceConfigurator(Services.Interfaces.ISsisScopedConnectionManagerResolver connectionManagerResolver)
        {
            this.connectionManagerResolver = connectionManagerResolver;
        }

        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        {
            return pipelineElement.ComponentClassID.Value.AsString() == ExcelSourceComponentClass;
        }

        public Models.Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
        {
            var transformation = new SsisExcelSourceTransformation();
            SetupDefaultProperties(source, transformation);

            // The package name is derived from transformation.Id as it stands after
            // SetupDefaultProperties, so this line stays after that call.
            transformation.PackageName = SsisNameUtilities.PackageNameFromComponentRefId(transformation.Id);
            transformation.PackagePath = context.InputFileName;
            ExtractExcelProperties(source, transformation, context);
            ProcessOutputColumns(source, transformation, context, true, true);

            return transformation;
        }

        private void ExtractExcelProperties(DtsxComponent source, SsisExcelSourceTransformation transformation, SsisProjectionContext context)
        {
            // AccessMode is stored only when the property exists and its text parses as an
            // integer; otherwise the transformation's AccessMode is left unchanged, and that value
            // decides whether SqlCommand is read below.
            var accessModeProperty = source.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), AccessModePropertyName, StringComparison.OrdinalIgnoreCase));
            if (accessModeProperty is not null && int.TryParse(accessModeProperty.TextContents.Value?.AsString(), out var accessMode))
            {
                transformation.AccessMode = accessMode;
            }

            var openRowsetProperty = source.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), OpenRowsetPropertyName, StringComparison.OrdinalIgnoreCase));
            // SheetName is assigned whenever the property exists, even if its text is null, with
            // the cleaning left to SsisNameUtilities.CleanExcelSheetName.
            if (openRowsetProperty is not null)
            {
                var openRowsetValue = openRowsetProperty.TextContents.Value?.AsString();
                transformation.SheetName = SsisNameUtilities.CleanExcelSheetName(openRowsetValue);
            }

            // The SqlCommand text is read only in this access mode, so this check must follow the
            // AccessMode parse above; the variable and parameter properties below are read
            // regardless of mode.
            if (transformation.AccessMode == 2) // SqlCommand
            {
                var sqlCommandProperty = source.Properties.FirstOrDefault(p =>
                    string.Equals(p.Name.Value.AsString(), SqlCommandPropertyName, StringComparison.OrdinalIgnoreCase));
                if (sqlCommandProperty is not null)
                {
                    transformation.SqlCommand = sqlCommandProperty.TextContents.Value?.AsString();
                }
            }

            var openRowsetVariableProperty = source.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), OpenRowsetVariablePropertyName, StringComparison.OrdinalIgnoreCase));
            if (openRowsetVariableProperty is not null)
            {
                transformation.OpenRowsetVariable = openRowsetVariableProperty.TextContents.Value?.AsString();
            }

            var sqlCommandVariableProperty = source.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), SqlCommandVariablePropertyName, StringComparison.OrdinalIgnoreCase));
            if (sqlCommandVariableProperty is not null)
            {
                transformation.SqlCommandVariable = sqlCommandVariableProperty.TextContents.Value?.AsString();
            }

            var parameterMappingProperty = source.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), ParameterMappingPropertyName, StringComparison.OrdinalIgnoreCase));
            if (parameterMappingProperty is not null)
            {
                transformation.ParameterMapping = parameterMappingProperty.TextContents.Value?.AsString();
            }

            // Connection details and the redirect flag are gathered last; neither reads any of the
            // properties set above.
            ExtractConnectionInfo(source, transformation, context);
            DetectRedirectRowDisposition(source, transformation);
        }

        /// <summary>
        /// Scans output columns in order, skipping outputs that carry no column list, and stops at
        /// the first column whose ErrorRowDisposition equals RedirectRow ignoring case; the flag is
        /// only ever set to true here, never cleared.
        /// </summary>
        private void DetectRedirectRowDisposition(DtsxComponent source, SsisExcelSourceTransformation transformation)
        {
            foreach (DtsxOutput output in source.Outputs)
            {
                if (!output.OutputColumns.HasValue)
                    continue;

                var outputColumns = output.OutputColumns.Value;
                foreach (var column in outputColumns.Columns)
                {
                    string? errorRowDisposition = column.ErrorRowDisposition.Value?.Value.AsString();
                    if (!string.Equals(errorRowDisposition, RedirectRowDisposition, StringComparison.OrdinalIgnoreCase))
                        continue;

                    transformation.HasRedirectRowDisposition = true;
                    return;
                }
            }
        }

        private void ExtractConnectionInfo(DtsxComponent source, SsisExcelSourceTransformation transformation, SsisProjectionContext context)
        {
            // Only the first component connection is considered; with no connection, or with an
            // empty manager ID, nothing about the connection is recorded.
            var connection = source.Connections.FirstOrDefault();
            if (connection is null) return;

            string? connectionManagerId = connection.ConnectionManagerID.Value?.Value.AsString();
            if (string.IsNullOrEmpty(connectionManagerId)) return;

            transformation.ConnectionManagerId = connectionManagerId;
            // Marked unresolved up front, so a failed lookup below leaves the flag false while the
            // ID is still kept.
            transformation.IsConnectionManagerResolved = false;

            // A substring match on the project-level prefix, ignoring case, flags the connection
            // as project-scoped.
            if (connectionManagerId.Contains(ProjectLevelConnectionPrefix, StringComparison.OrdinalIgnoreCase))
            {
                transformation.IsProjectLevelConnection = true;
            }

            // Drops everything from the first colon onward, e.g. "A:B" becomes "A"; an ID without
            // a colon is kept whole.
            var idOnly = connectionManagerId.Split(':')[0];

            // Both the full ID and the colon-stripped ID are offered as lookup candidates, along
            // with the stripped ID alone, scoped by the input file and the executable's DTSID.
            var connectionManager = connectionManagerResolver.Resolve(
                context.InputFileName,
                context.ExecutableDtsid,
                new[] { connectionManagerId, idOnly },
                new[] { connectionManagerId, idOnly },
                idOnly);

            if (connectionManager is not null)
            {
                transformation.IsConnectionManagerResolved = true;
                transformation.ConnectionManagerDtsId = connectionManager.DTSID.Value?.AsString() ?? string.Empty;
                transformation.ConnectionManagerName = connectionManager.ObjectName.Value?.Value.AsString() ?? string.Empty;
            }

            // Runs even when resolution failed; GetConnectionStringFromConnectionManager then
            // returns null, and ConnectionString, FileName and HeaderRow stay unset.
            var connectionString = GetConnectionStringFromConnectionManager(connectionManager);
            if (!string.IsNullOrEmpty(connectionString))
            {
                transformation.ConnectionString = connectionString;
                transformation.FileName = ExtractFileName(connectionString);
                transformation.HeaderRow = ExtractHdrSetting(connectionString);
            }

            ExtractPropertyExpressions(connectionManager, transformation);
        }

        private void ExtractPropertyExpressions(DtsxExecutableConnectionManager? connectionManager, SsisExcelSourceTransformation transformation)
        {
            if (connectionManager is null)
                return;

            // Every property expression named ConnectionString, ignoring case, is copied, so when
            // several match, the last one wins.
            foreach (var propExpr in connectionManager.PropertyExpressions)
            {
                if (string.Equals(propExpr.Name.Value.AsString(), ConnectionStringPropertyName, StringComparison.OrdinalIgnoreCase))
                {
                    transformation.ConnectionStringExpression = propExpr.TextContents.Value.AsString();
                }
            }
        }

        /// <summary>
        /// Returns null at whichever step is missing: no manager, no object-data connection
        /// manager, or no connection string value.
        /// </summary>
        private string? GetConnectionStringFromConnectionManager(DtsxExecutableConnectionManager? connectionManager)
        {
            if (connectionManager is null)
                return null;

            if (!connectionManager.ObjectData.ConnectionManager.HasValue)
                return null;

            var excelConnMgr = connectionManager.ObjectData.ConnectionManager.Value;

            if (excelConnMgr?.ConnectionString.Value is null)
                return null;

            return excelConnMgr.ConnectionString.Value.Value.AsString();
        }

        /// <summary>
        /// Pulls the data source out of the connection string via SsisNameUtilities and returns
        /// null when it is blank; otherwise returns what FlatFileStageHelper.ExtractFileName yields
        /// for it.
        /// </summary>
        private static string? ExtractFileName(string connectionString)
        {
            var dataSource = SsisNameUtilities.ExtractExcelDataSource(connectionString);
            if (string.IsNullOrWhiteSpace(dataSource))
                return null;

            return Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.FlatFileStageHelper.ExtractFileName(dataSource);
        }

        /// <summary>
        /// Returns the captured HDR value in upper case, or YES when there is no HDR setting; for
        /// example "HDR=no" gives NO.
        /// </summary>
        private static string ExtractHdrSetting(string connectionString)
        {
            var match = HdrSettingRegex.Match(connectionString);
            return match.Success ? match.Groups[1].Value.ToUpperInvariant() : "YES";
        }
    }
}
