using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.CreateExternal
{
    /// <summary>
    /// Detects TSql external table options that Snowflake needs follow-up migration help with,
    /// including PolyBase/Hadoop tables and remote Elastic Query external tables.
    /// </summary>
    public static class TSqlPolyBaseExternalObjectFacts
    {
        public const string Hadoop = "HADOOP";
        private const string Wasbs = "wasbs";
        private const string AzureBlobHostSuffix = ".blob.core.windows.net";
        private const string SchemaNameOption = "SCHEMA_NAME";
        private const string ObjectNameOption = "OBJECT_NAME";

        /// <summary>
        /// A null clause is false. Otherwise the clause needs DATA_SOURCE, no FILE_FORMAT, and must
        /// not be an Elastic Query table, so the two cases in IsPreservedAsAuthored never overlap.
        /// </summary>
        public static bool IsMissingRequiredFileFormat(TSqlWithTableOption? withClause)
        {
            if (withClause == null)
            {
                return false;
            }

            var hasDataSource = false;
            var hasFileFormat = false;

            foreach (var option in withClause.TableOption)
            {
                hasDataSource |= option is TSqlTableOptionDataSource;
                hasFileFormat |= option is TSqlTableOptionFileFormat;
            }

            // Example: DATA_SOURCE plus LOCATION is true, while DATA_SOURCE plus SCHEMA_NAME is
            // false because it counts as Elastic Query.
            return hasDataSource && !hasFileFormat && !IsElasticQueryTable(withClause);
        }

        public static bool IsElasticQueryTable(TSqlWithTableOption? withClause)
        {
            if (withClause == null)
            {
                return false;
            }

            var hasDataSource = false;
            var hasRemoteObjectOption = false;
            var hasExternalFileOptions = false;

            foreach (var option in withClause.TableOption)
            {
                hasDataSource |= option is TSqlTableOptionDataSource;
                hasRemoteObjectOption |= IsRemoteObjectOption(option);
                hasExternalFileOptions |= option is TSqlTableOptionExternalLocation or TSqlTableOptionFileFormat;
            }

            // Requires DATA_SOURCE and at least one remote object option, and no LOCATION or
            // FILE_FORMAT. A single LOCATION option rules the table out.
            return hasDataSource && hasRemoteObjectOption && !hasExternalFileOptions;
        }

        public static bool IsPreservedAsAuthored(TSqlWithTableOption? withClause)
        {
            return IsMissingRequiredFileFormat(withClause) ||
                   IsElasticQueryTable(withClause);
        }

        public static TSqlExternalFileFormatSymbol? GetFileFormatSymbol(
            IAnsiSymbolResolver resolver,
            TSqlTableOptionFileFormat fileFormat)
        {
            // The symbol key is built from the ID-formatted FILE_FORMAT name. The result is
            // nullable, so callers must handle an unresolved format.
            var fileFormatName = fileFormat.Value.GetName(NameFormat.ForID);
            return resolver.GetSymbol<TSqlExternalFileFormatSymbol>(
                TSqlExternalFileFormatSymbol.GetKeyName(fileFormatName));
        }

        public static bool TryGetAnonymousAzureUrl(
            TSqlExternalDataSourceSymbol symbol,
            out string azureUrl)
        {
            azureUrl = string.Empty;
            // All three conditions must hold: no credential, a source type of HADOOP in any letter
            // case, and a location accepted by TryNormalizeWasbsAzureBlobUrl. On failure, azureUrl
            // stays empty.
            return !symbol.HasCredential &&
                   symbol.SourceType.Equals(Hadoop, StringComparison.OrdinalIgnoreCase) &&
                   TryNormalizeWasbsAzureBlobUrl(symbol.Location, out azureUrl);
        }

        public static bool TryNormalizeWasbsAzureBlobUrl(string? location, out string azureUrl)
        {
            azureUrl = string.Empty;

            // Rejects anything other than an absolute wasbs URI with non-empty user info, a host
            // ending in the blob suffix with something before it, a default port, a path of at
            // most "/", and no query or fragment.
            if (!Uri.TryCreate(location, UriKind.Absolute, out var uri) ||
                !uri.Scheme.Equals(Wasbs, StringComparison.OrdinalIgnoreCase) ||
                string.IsNullOrWhiteSpace(uri.UserInfo) ||
                !uri.Host.EndsWith(AzureBlobHostSuffix, StringComparison.OrdinalIgnoreCase) ||
                uri.Host.Length == AzureBlobHostSuffix.Length ||
                !uri.IsDefaultPort ||
                (!string.IsNullOrEmpty(uri.AbsolutePath) && uri.AbsolutePath != "/") ||
                !string.IsNullOrEmpty(uri.Query) ||
                !string.IsNullOrEmpty(uri.Fragment))
            {
                return false;
            }

            azureUrl = $"azure://{uri.Host}/{uri.UserInfo}/";
            return true;
        }

        private static bool IsRemoteObjectOption(ISqlCreateTableOption option)
        {
            // A DISTRIBUTION option always counts. A file-table option counts only when it has a
            // FileTable whose keyword is SCHEMA_NAME or OBJECT_NAME; a null FileTable falls
            // through to false.
            return option switch
            {
                TSqlTableOptionDistribution => true,
                TSqlTableOptionFileTable { FileTable: { } fileTable } =>
                    IsOptionKeyword(fileTable.Keyword, SchemaNameOption) ||
                    IsOptionKeyword(fileTable.Keyword, ObjectNameOption),
                _ => false
            };
        }

        private static bool IsOptionKeyword(SqlName keyword, string optionName)
        {
            // The comparison ignores case, so schema_name matches SCHEMA_NAME.
            return keyword.GetName(NameFormat.ForID)
                .Equals(optionName, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Holds one optional decoded bracket identifier for an external table column. It is null until
    /// it is set.
    /// </summary>
    public struct TSqlPolyBaseExternalTableColumnContext
    {
        public string? DecodedBracketIdentifier { get; set; }
    }
}
