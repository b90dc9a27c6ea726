using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.SynToSnow.CreateExternal
{
    [Export(typeof(ITSqlsStatHandler))]
    public class SynCreateExternalDataSourceReplacer : TSqlsStatHandler
    {
        /// <summary>
        /// One semicolon terminator object is shared by both emitted statements.
        /// </summary>
        private readonly TSqlsStatementTermination termination
            = TSqlsEmit.Instance.StatementTermination(StatementTerminationEnum.Semicolon);

        /// <summary>
        /// Written into AZURE_TENANT_ID as a literal placeholder, because the source statement
        /// carries no tenant id.
        /// </summary>
        private const string TodoTenantId = "<TODO_AZURE_TENANT_ID>";
        private const string IntegrationNameSuffix = "_INTEGRATION";
        private const string AzureProvider = "AZURE";
        private const string ExternalStageType = "EXTERNAL_STAGE";
        private const string TrueValue = "TRUE";
        private const string HttpsScheme = "https://";
        private const string AzureScheme = "azure://";
        private const string DfsSuffix = ".dfs.core.windows.net";
        private const string BlobSuffix = ".blob.core.windows.net";

        private const string TypeOption = "TYPE";
        private const string StorageProviderOption = "STORAGE_PROVIDER";
        private const string EnabledOption = "ENABLED";
        private const string AzureTenantIdOption = "AZURE_TENANT_ID";
        private const string StorageAllowedLocationsOption = "STORAGE_ALLOWED_LOCATIONS";
        private const string StorageIntegrationOption = "STORAGE_INTEGRATION";
        private const string UrlOption = "URL";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // Only external data source creation is handled; every other statement is left to
            // other handlers.
            return node.Statement is TSqlCreateExternalDataSource;
        }

        public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
        {
            var dataSource = (TSqlCreateExternalDataSource)node.Statement;
            // Example: a source named MyDs gives the stage "MyDs" and the integration
            // "MyDs_INTEGRATION", both kept in double quotes.
            string sourceName = CleanIdentifier(dataSource.Name);

            string stageName = $"\"{sourceName}\"";
            string integrationName = $"\"{sourceName}{IntegrationNameSuffix}\"";
            // When no usable LOCATION exists this is an empty string, which ToSnowflakeAzureUrl
            // passes through unchanged, so both URL literals come out empty.
            string snowflakeUrl = ToSnowflakeAzureUrl(GetLocationText(dataSource));

            var integrationOptions = new List<SqlNameExprValue>
            {
                Sql.NameExprValue(
                    name: Sql.SimpleName(TypeOption),
                    equal: true,
                    value: Sql.SingleNameExpr(ExternalStageType)),
                Sql.NameExprValue(
                    name: Sql.SimpleName(StorageProviderOption),
                    equal: true,
                    value: Sql.LiteralExpr(Sql.Literal(AzureProvider))),
                Sql.NameExprValue(
                    name: Sql.SimpleName(EnabledOption),
                    equal: true,
                    value: Sql.SingleNameExpr(TrueValue)),
                Sql.NameExprValue(
                    name: Sql.SimpleName(AzureTenantIdOption),
                    equal: true,
                    value: Sql.LiteralExpr(Sql.Literal(TodoTenantId))),
                Sql.NameExprValue(
                    name: Sql.SimpleName(StorageAllowedLocationsOption),
                    equal: true,
                    value: Sql.ParenthesizedExpr(Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr>
                    {
                        Sql.LiteralExpr(Sql.Literal(snowflakeUrl))
                    }))),
            };

            // IF NOT EXISTS is set on both objects, so the output can be run again without failing
            // on objects that already exist.
            SfCreateStorageIntegration storageIntegration = Sf.CreateStorageIntegration(
                name: Sql.SimpleName(Sql.Ident(integrationName, default)),
                ifNotExist: Sql.IfNotExists(true),
                options: Zenletia.Common.AST.Sequence.Create(integrationOptions));

            // Marks the integration with the StorageIntegrationNeeded issue; when ewiProcessor is
            // null the null-conditional call skips the marking.
            ewiProcessor?.AddEwiDecoration(
                storageIntegration,
                ctx,
                IssueName.StorageIntegrationNeeded);

            // The stage refers to the integration by its quoted name, so the two names must stay
            // built from the same sourceName.
            var stageOptions = new List<ISfStageOption>
            {
                Sf.NameExprStageOption(Sql.NameExprValue(
                    name: Sql.SimpleName(StorageIntegrationOption),
                    equal: true,
                    value: Sql.SingleNameExpr(Sql.Ident(integrationName, default)))),
                Sf.NameExprStageOption(Sql.NameExprValue(
                    name: Sql.SimpleName(UrlOption),
                    equal: true,
                    value: Sql.LiteralExpr(Sql.Literal(snowflakeUrl)))),
            };

            SfCreateStage stage = Sf.CreateStage(
                name: Sql.SimpleName(Sql.Ident(stageName, default)),
                ifNotExist: Sql.IfNotExists(true),
                options: Zenletia.Common.AST.Sequence.Create(stageOptions));

            // The integration comes first because the stage created after it names that
            // integration.
            result = new[]
            {
                TSqls.Stat(storageIntegration, termination),
                TSqls.Stat(stage, termination),
            };

            // Always reports success once the statement is matched; no input makes this method
            // decline.
            return true;
        }

        private static string CleanIdentifier(ISqlName name)
        {
            // A simple name's own text is preferred; otherwise the name is rendered in Postgres
            // format. A null name falls through to the empty string below.
            string text = (name as SqlSimpleName)?.Name?.Text
                ?? name?.GetName(NameFormat.Postgres);

            return CommonUtils.StripIdentifierDelimiters(text ?? string.Empty).Trim();
        }

        private static string GetLocationText(TSqlCreateExternalDataSource dataSource)
        {
            // Only the first LOCATION option counts. Options before it are skipped, and any later
            // ones are ignored.
            foreach (var option in dataSource.Options)
            {
                if (option is TSqlExternalDataSourceLocation locationOption)
                {
                    // A location that is not a literal yields null and so an empty string, the
                    // same as having no LOCATION option.
                    string? location = (locationOption.Value as ISqlLiteral)?.GetLiteral(LiteralFormat.Unquoted);
                    return location == null ? string.Empty : CommonUtils.StripIdentifierDelimiters(location).Trim();
                }
            }

            return string.Empty;
        }

        private static string ToSnowflakeAzureUrl(string location)
        {
            if (!location.StartsWith(HttpsScheme, System.StringComparison.OrdinalIgnoreCase))
            {
                return location;
            }

            string withoutScheme = location.Substring(HttpsScheme.Length);
            // With no slash the whole remainder is the host and the path is empty.
            int firstSlash = withoutScheme.IndexOf('/');
            string host = firstSlash >= 0 ? withoutScheme.Substring(0, firstSlash) : withoutScheme;
            string path = firstSlash >= 0 ? withoutScheme.Substring(firstSlash + 1) : string.Empty;

            if (host.EndsWith(DfsSuffix, System.StringComparison.OrdinalIgnoreCase))
            {
                // A Data Lake endpoint is mapped to the blob endpoint of the same account.
                host = host.Substring(0, host.Length - DfsSuffix.Length) + BlobSuffix;
            }

            if (!host.EndsWith(BlobSuffix, System.StringComparison.OrdinalIgnoreCase))
            {
                // The original location is returned, not the partly rewritten host, when the host
                // is neither a blob nor a dfs endpoint.
                return location;
            }

            string normalizedPath = path.TrimEnd('/');
            // Trailing slashes are collapsed to a single one. An empty path yields just the host
            // followed by "/".
            string suffix = normalizedPath.Length > 0 ? "/" + normalizedPath + "/" : "/";
            return AzureScheme + host + suffix;
        }
    }
}
