/*
 * Builds the Data Exchange Worker's TOML config and edits an existing one as plain lines of text,
 * without parsing the TOML. BuildConfig writes the tables in a fixed order: application, task
 * source, source, Snowflake target, then an optional extraction-options block. The rewriters split
 * the text into lines, find a table by its header, change or add lines, and join the lines with
 * "\n". ExtractSourceConnectionInfo turns a saved credential into a SourceConnectionInfo record,
 * and that record's ToTomlBody supplies the source table's key lines to BuildConfig or
 * ReplaceSourceSection. The only shared state is the read-only constants and compiled regexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;

/// <summary>
/// Writes and rewrites the Data Exchange Worker config (TOML). The file has these tables:
/// <code>
/// [application]
/// snowflake_database_for_metadata = "..."
/// snowflake_schema_for_data_migration_metadata = "..."
/// affinity = "..."
///
/// [task_source.snowflake_stored_procedure]
/// connection_name = "..."
///
/// [connections.source.&lt;engine&gt;]
/// connection_name = "..."          # or the inline connection fields
///
/// [connections.target.snowflake_connection_name]
/// connection_name = "..."
/// </code>
/// plus, for cloud_direct, the <c>[connections.target.s3|gcs|blob]</c> table. The rewrites work on
/// the text, so comments and the user's other keys survive; <see cref="DewConfigReader"/> reads
/// the values back.
/// </summary>
public static class DewConfigBuilder
{
    /// <summary>
    /// Table lookups compare header names case-insensitively. SetKey and ApplyPreferNativeDriver
    /// compare key names with plain ordinal equality, so "Prefer_Native_Driver" is not treated as
    /// the same key as these constants.
    /// </summary>
    private const string ApplicationTable = "application";
    private const string SourceTablePrefix = "connections.source.";
    private const string MetadataDatabaseKey = "snowflake_database_for_metadata";
    private const string MigrationSchemaKey = "snowflake_schema_for_data_migration_metadata";
    private const string PreferNativeDriverKey = "prefer_native_driver";
    private const string ExportDataBucketKey = "export_data_gcs_bucket";
    private const string ExportDataPrefixKey = "export_data_gcs_prefix";

    /// <summary>
    /// Matches a single-bracket header line with an optional trailing comment. A "[[name]]" line
    /// never matches because the name may not contain brackets. A quoted header name such as
    /// connections.source."x" keeps its quotes in the captured name.
    /// </summary>
    private static readonly Regex TableHeader = new(@"^\s*\[(?<name>[^\[\]]+)\]\s*(#.*)?$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Only bare keys are recognised. A quoted or dotted key such as a.b = 1 gives no match, so
    /// those lines are never found, replaced or deduplicated by key.
    /// </summary>
    private static readonly Regex KeyLine = new(@"^\s*(?<key>[A-Za-z0-9_\-]+)\s*=", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    // ---------------------------------------------------------------- engine names

    /// <summary>The worker's engine key for a source type; throws for a type the worker cannot read.</summary>
    public static string ToDewEngineName(DbType dbType) => dbType switch
    {
        DbType.SqlServer => "sqlserver",
        DbType.Redshift => "redshift",
        DbType.Teradata => "teradata",
        DbType.Oracle => "oracle",
        DbType.Postgresql => "postgresql",
        DbType.BigQuery => "bigquery",
        DbType.AzureSynapse => "azure_synapse",
        DbType.Db2 => "db2",
        _ => throw new ArgumentOutOfRangeException(nameof(dbType), dbType, "The Data Exchange Worker cannot extract from this source."),
    };

    /// <summary>The source type for a worker engine key (case and surrounding spaces ignored); null when unknown.</summary>
    public static DbType? FromDewEngineName(string? engine) => engine?.Trim().ToLowerInvariant() switch
    {
        "sqlserver" => DbType.SqlServer,
        "redshift" => DbType.Redshift,
        "teradata" => DbType.Teradata,
        "oracle" => DbType.Oracle,
        "postgresql" => DbType.Postgresql,
        "bigquery" => DbType.BigQuery,
        "azure_synapse" => DbType.AzureSynapse,
        "db2" => DbType.Db2,
        _ => null,
    };

    // ---------------------------------------------------------------- building

    /// <summary>
    /// Builds a complete worker config. The source table names the saved connection
    /// (<paramref name="sourceConnectionName"/>), or carries <paramref name="sourceInfo"/> inline,
    /// or holds placeholders when neither is given; a missing engine or Snowflake connection is
    /// written as a placeholder too.
    /// </summary>
    public static string BuildConfig(
        string? snowflakeConnectionId,
        string? sourceEngine,
        SourceConnectionInfo? sourceInfo,
        string? affinity,
        string? migrationDatabase,
        string? localResultsDirectory,
        string? sourceConnectionName,
        bool useOdbc = false,
        IReadOnlyList<string>? extractionStrategyLines = null,
        string? extractionOptionsSection = null)
    {
        // The same connection value goes into both the task-source table and the target table, so
        // the two always name one Snowflake connection.
        var snowflakeConnection = string.IsNullOrWhiteSpace(snowflakeConnectionId)
            ? "<SNOWFLAKE_CONNECTION_NAME>"
            : snowflakeConnectionId.Trim();
        var builder = new StringBuilder();

        builder.Append('[').Append(ApplicationTable).AppendLine("]");
        // Only the connection id is trimmed; the metadata database is written exactly as given.
        // The migration-schema key is not written here, and AlignMigrationSchema adds it to
        // [application] later.
        builder.AppendLine($"{MetadataDatabaseKey} = {TomlString(string.IsNullOrWhiteSpace(migrationDatabase) ? "<METADATA_DATABASE>" : migrationDatabase)}");
        if (!string.IsNullOrWhiteSpace(affinity))
        {
            // Affinity and the local results directory are optional keys and are omitted entirely
            // when blank, instead of being given placeholders.
            builder.AppendLine($"affinity = {TomlString(affinity)}");
        }
        if (!string.IsNullOrWhiteSpace(localResultsDirectory))
        {
            builder.AppendLine($"local_results_directory = {TomlString(localResultsDirectory)}");
        }
        // The blank line between tables matters later: SetKey and ReplaceSourceSection insert
        // above trailing blank lines, so this spacing survives their edits.
        builder.AppendLine();

        builder.AppendLine("[task_source.snowflake_stored_procedure]");
        builder.AppendLine($"connection_name = {TomlString(snowflakeConnection)}");
        builder.AppendLine();

        // A missing engine gives the placeholder "<SOURCE_ENGINE>". Because it contains angle
        // brackets, SourceHeader quotes it, giving [connections.source."<SOURCE_ENGINE>"].
        builder.AppendLine(SourceHeader(string.IsNullOrWhiteSpace(sourceEngine) ? "<SOURCE_ENGINE>" : sourceEngine));
        string body;
        // Inline connection fields take precedence, and sourceConnectionName is ignored whenever
        // sourceInfo is supplied.
        if (sourceInfo is not null)
        {
            body = sourceInfo.ToTomlBody();
        }
        else
        {
            body = $"connection_name = {TomlString(string.IsNullOrWhiteSpace(sourceConnectionName) ? "<SOURCE_CONNECTION_NAME>" : sourceConnectionName)}\n";
        }
        // The order matters. prefer_native_driver is set first, and AppendPreservedExtractionKeys
        // then skips any key already in the body. So with useOdbc a preserved prefer_native_driver
        // line is dropped, and without it that line is appended.
        body = ApplyPreferNativeDriver(body, useOdbc);
        body = AppendPreservedExtractionKeys(body, extractionStrategyLines ?? Array.Empty<string>());
        // The body may lack a final newline after ApplyPreferNativeDriver or
        // AppendPreservedExtractionKeys return it unchanged; without one the blank separator line
        // would be lost.
        builder.Append(EnsureTrailingNewline(body));
        builder.AppendLine();

        builder.AppendLine("[connections.target.snowflake_connection_name]");
        builder.AppendLine($"connection_name = {TomlString(snowflakeConnection)}");

        // The extraction-options block is appended verbatim after the target table and is neither
        // parsed nor checked for duplicate tables.
        if (!string.IsNullOrWhiteSpace(extractionOptionsSection))
        {
            builder.AppendLine();
            builder.Append(EnsureTrailingNewline(extractionOptionsSection));
        }

        return builder.ToString();
    }

    /// <summary>A TOML basic string: double-quoted, with backslash, quote and control characters escaped.</summary>
    public static string TomlString(string? value)
    {
        // Worked example: the value C:\dir "x" becomes "C:\\dir \"x\"". A null value gives the
        // empty string "".
        var builder = new StringBuilder("\"");
        foreach (var c in value ?? string.Empty)
        {
            switch (c)
            {
                case '\\': builder.Append("\\\\"); break;
                case '"': builder.Append("\\\""); break;
                case '\n': builder.Append("\\n"); break;
                case '\r': builder.Append("\\r"); break;
                case '\t': builder.Append("\\t"); break;
                case '\b': builder.Append("\\b"); break;
                case '\f': builder.Append("\\f"); break;
                default:
                    if (char.IsControl(c))
                    {
                        builder.Append("\\u").Append(((int)c).ToString("X4", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        builder.Append(c);
                    }
                    break;
            }
        }
        return builder.Append('"').ToString();
    }

    // ---------------------------------------------------------------- rewriting

    /// <summary>Sets <c>[application] snowflake_database_for_metadata</c>; the text is returned unchanged when it already holds the value.</summary>
    public static string AlignMetadataDatabase(string toml, string? database) =>
        string.IsNullOrWhiteSpace(database) ? toml : SetKey(toml, ApplicationTable, MetadataDatabaseKey, TomlString(database));

    /// <summary>Sets <c>[application] snowflake_schema_for_data_migration_metadata</c>; unchanged when it already holds the value.</summary>
    public static string AlignMigrationSchema(string toml, string? schema) =>
        string.IsNullOrWhiteSpace(schema) ? toml : SetKey(toml, ApplicationTable, MigrationSchemaKey, TomlString(schema));

    /// <summary>
    /// Writes the BigQuery EXPORT DATA bucket and prefix of the workflow into the
    /// <c>[connections.source.bigquery]</c> table, so the worker exports where the workflow's
    /// stage reads. Unchanged when there are no settings or the source is not BigQuery.
    /// </summary>
    public static string ApplyBigQueryExportData(string toml, WorkerExportDataSettings? exportData)
    {
        // The bucket is required. A prefix without a bucket is ignored, and so are settings whose
        // bucket is blank.
        if (exportData is null || string.IsNullOrWhiteSpace(exportData.Bucket))
        {
            return toml;
        }

        // Only the first source table is checked. A quoted header such as
        // connections.source."bigquery" does not match, because the captured name keeps its
        // quotes.
        var table = SourceTableName(toml);
        if (table is null || !string.Equals(table, SourceTablePrefix + "bigquery", StringComparison.OrdinalIgnoreCase))
        {
            return toml;
        }

        // The table name passed in is the header text just found, so SetKey's case-insensitive
        // header lookup lands on that same table.
        toml = SetKey(toml, table, ExportDataBucketKey, TomlString(exportData.Bucket));
        if (!string.IsNullOrWhiteSpace(exportData.Prefix))
        {
            // A blank prefix leaves any existing export_data_gcs_prefix line in place.
            toml = SetKey(toml, table, ExportDataPrefixKey, TomlString(exportData.Prefix));
        }
        return toml;
    }

    /// <summary>
    /// Adds <c>prefer_native_driver = false</c> to a source body when the ODBC driver is forced;
    /// otherwise the body is returned as it is.
    /// </summary>
    public static string ApplyPreferNativeDriver(string body, bool forceOdbc)
    {
        if (!forceOdbc)
        {
            return body;
        }

        // The key match here is case-sensitive. A matched line is rewritten whole, losing its
        // indentation and any trailing comment.
        var lines = SplitLines(body);
        var index = lines.FindIndex(line => KeyOf(line) == PreferNativeDriverKey);
        if (index >= 0)
        {
            lines[index] = $"{PreferNativeDriverKey} = false";
        }
        else
        {
            // Trailing blank lines are dropped so the new key sits right under the body's last
            // line. An empty body becomes just "prefer_native_driver = false\n".
            TrimTrailingBlankLines(lines);
            lines.Add($"{PreferNativeDriverKey} = false");
        }
        return JoinLines(lines);
    }

    /// <summary>
    /// Appends <c>key = value</c> lines to a source body, skipping any key the body already sets.
    /// </summary>
    public static string AppendPreservedExtractionKeys(string body, IReadOnlyList<string> lines)
    {
        if (lines.Count == 0)
        {
            return body;
        }

        // The set of keys already present is built from the body before any trimming. Its
        // case-insensitive comparer means "HOST = x" counts as a duplicate of "host = ...".
        var bodyLines = SplitLines(body);
        var present = new HashSet<string>(bodyLines.Select(KeyOf).Where(key => key is not null)!, StringComparer.OrdinalIgnoreCase);
        TrimTrailingBlankLines(bodyLines);
        foreach (var line in lines)
        {
            var key = KeyOf(line);
            // HashSet.Add returns false for a key already seen, which also removes repeats within
            // the incoming lines. Lines with no bare key, such as comments, blank lines or quoted
            // keys, are always appended. Example: with a body holding host and the incoming lines
            // "HOST = x", "# note", "fetch_size = 10" and "fetch_size = 20", only "# note" and
            // "fetch_size = 10" are added.
            if (key is null || present.Add(key))
            {
                bodyLines.Add(line.TrimEnd());
            }
        }
        return JoinLines(bodyLines);
    }

    /// <summary>
    /// Replaces the first <c>[connections.source.*]</c> table (header and keys) with a table for
    /// <paramref name="engine"/> holding <paramref name="body"/>; appended when the config has none.
    /// </summary>
    public static string ReplaceSourceSection(string toml, string engine, string body)
    {
        // Only the first source table is replaced; any later [connections.source.*] tables are
        // left as they are. The new header is built from engine, whatever the old header named.
        var lines = SplitLines(toml);
        var start = lines.FindIndex(line => HeaderOf(line) is { } name && name.StartsWith(SourceTablePrefix, StringComparison.OrdinalIgnoreCase));
        var replacement = new List<string> { SourceHeader(engine) };
        var bodyLines = SplitLines(body);
        TrimTrailingBlankLines(bodyLines);
        replacement.AddRange(bodyLines);

        // With no source table present, the new table is appended after one blank line. Unlike
        // SetKey, this adds the blank line even when the config is empty, so an empty config
        // starts with a blank line.
        if (start < 0)
        {
            TrimTrailingBlankLines(lines);
            lines.Add(string.Empty);
            lines.AddRange(replacement);
            return JoinLines(lines);
        }

        // The old table runs up to the next header, or to the end of the text.
        var end = NextHeader(lines, start + 1);
        // The blank lines before the next table stay where they were.
        var keepFrom = end;
        while (keepFrom > start + 1 && string.IsNullOrWhiteSpace(lines[keepFrom - 1]))
        {
            keepFrom--;
        }
        lines.RemoveRange(start, keepFrom - start);
        lines.InsertRange(start, replacement);
        return JoinLines(lines);
    }

    // ---------------------------------------------------------------- source connections

    /// <summary>
    /// The connection fields the worker's source table carries inline, taken from a saved
    /// connection. Fails with DMG0016 for sign-in styles the worker cannot use unattended.
    /// </summary>
    public static Result<SourceConnectionInfo> ExtractSourceConnectionInfo(DbCredentials credentials)
    {
        // The first matching arm wins. The guarded Oracle arm must stay above the unguarded one,
        // or host-and-service connections would take the net-service form. A null port becomes an
        // empty string, which AddPort omits. Only the SQL Server and Synapse arms pass encrypt and
        // trust flags; the others pass null, so those keys are not written.
        SourceConnectionInfo? info = credentials switch
        {
            StandardSqlServerCredentials c => new StandardSourceConnectionInfo(
                c.ServerUrl, c.Port ?? string.Empty, c.Database, c.Username, c.Password, c.Encrypt, c.TrustServerCertificate),
            WindowsSqlServerCredentials c => new WindowsAuthSourceConnectionInfo(
                c.ServerUrl, c.Port ?? string.Empty, c.Database, c.KerberosPrincipal, c.Encrypt, c.TrustServerCertificate),
            ServicePrincipalSqlServerCredentials c => new SqlServerServicePrincipalSourceConnectionInfo(
                c.ServerUrl, c.Port ?? string.Empty, c.Database, c.ClientId, c.ClientSecret, c.Encrypt, c.TrustServerCertificate),
            StandardAzureSynapseCredentials c => new AzureSynapseSourceConnectionInfo(
                c.ServerUrl, c.Port ?? string.Empty, c.Database, c.Username, c.Password,
                c.PoolType.GetEnumMemberValue(), c.Encrypt, c.TrustServerCertificate),
            ServicePrincipalAzureSynapseCredentials c => new AzureSynapseServicePrincipalSourceConnectionInfo(
                c.ServerUrl, c.Port ?? string.Empty, c.Database, c.ClientId, c.ClientSecret,
                c.PoolType.GetEnumMemberValue(), c.Encrypt, c.TrustServerCertificate),
            TeradataLdapCredentials c => new StandardSourceConnectionInfo(
                c.Host, c.Port ?? string.Empty, c.Database, c.Username, c.Password, null, null, "LDAP"),
            TeradataStandardCredentials c => new StandardSourceConnectionInfo(
                c.Host, c.Port ?? string.Empty, c.Database, c.Username, c.Password, null, null),
            RedshiftStandardCredentials c => new StandardSourceConnectionInfo(
                c.Host, c.Port ?? string.Empty, c.Database, c.Username, c.Password, null, null),
            RedshiftIamProvisionedClusterCredentials c => new RedshiftIamSourceConnectionInfo(
                c.ClusterId, null, c.Database, c.Region, c.Username, c.AccessKeyId, c.SecretAccessKey),
            RedshiftIamServerlessCredentials c => new RedshiftIamSourceConnectionInfo(
                null, c.Workgroup, c.Database, c.Region, c.Username, c.AccessKeyId, c.SecretAccessKey),
            Db2StandardCredentials c => new StandardSourceConnectionInfo(
                c.Host, c.Port ?? string.Empty, c.Database, c.Username, c.Password, null, null),
            PostgresqlStandardCredentials c => new PostgresqlSourceConnectionInfo(
                c.Host, c.Port ?? string.Empty, c.Database, c.Username, c.Password, c.SslMode),
            OracleStandardCredentials c when c.NetServiceMode == OracleNetServiceMode.HostAndService => new OracleSourceConnectionInfo(
                c.Host, c.EffectivePort, c.ServiceName, c.Username, c.Password),
            OracleStandardCredentials c => new OracleNetServiceSourceConnectionInfo(
                c.NetServiceMode, c.TnsAlias, c.ConnectDescriptor, c.EffectiveTnsAdmin, c.Username, c.Password),
            BigQueryServiceAccountCredentials c => new BigQuerySourceConnectionInfo(
                c.Project, c.Dataset, c.Location, c.CredentialsFile),
            BigQueryAdcCredentials c => new BigQuerySourceConnectionInfo(
                c.Project, c.Dataset, c.Location, null),
            _ => null,
        };

        if (info is null)
        {
            // Credential types with no arm above end here, reported as DMG0016 with the authMethod
            // text produced by DescribeAuthMethod.
            return Result<SourceConnectionInfo>.Failure("DMG0016", ("authMethod", DescribeAuthMethod(credentials)));
        }

        return Result<SourceConnectionInfo>.Success(info);
    }

    /// <summary>
    /// Arms are tried in order. A credential type without a matching base type is described by its
    /// DbType name instead of an auth method.
    /// </summary>
    private static string DescribeAuthMethod(DbCredentials credentials) => credentials switch
    {
        BaseAzureSynapseCredentials c => c.AuthMethod.GetEnumMemberValue(),
        BaseSqlServerCredentials c => c.AuthMethod.GetEnumMemberValue(),
        BaseRedshiftCredentials c => c.AuthMethod.GetEnumMemberValue(),
        BaseBigQueryCredentials c => c.AuthMethod.GetEnumMemberValue(),
        BaseTeradataCredentials c => c.AuthMethod.GetEnumMemberValue(),
        BaseOracleCredentials c => c.AuthMethod.GetEnumMemberValue(),
        BasePostgresqlCredentials c => c.AuthMethod.GetEnumMemberValue(),
        BaseDb2Credentials c => c.AuthMethod.GetEnumMemberValue(),
        _ => credentials.DbType.ToString(),
    };

    /// <summary>The fields of one saved source connection, written inline into the worker's source table.</summary>
    public abstract record SourceConnectionInfo
    {
        /// <summary>The <c>key = value</c> lines of the source table, one per line.</summary>
        public abstract string ToTomlBody();

        /// <summary>
        /// A null value omits the key entirely, while an empty string is still written as key = "".
        /// That is why the records pass null for blank optional fields.
        /// </summary>
        private protected static void Add(StringBuilder builder, string key, string? value)
        {
            if (value is not null)
            {
                builder.Append(key).Append(" = ").AppendLine(TomlString(value));
            }
        }

        /// <summary>
        /// Examples: "1433" and " 1433 " give port = 1433. "+1433" is rejected by
        /// NumberStyles.None, and "99999999999" overflows int, so both are written as quoted
        /// strings.
        /// </summary>
        private protected static void AddPort(StringBuilder builder, string? port)
        {
            if (string.IsNullOrWhiteSpace(port))
            {
                return;
            }
            // A numeric port is written as a TOML integer, anything else as text.
            if (int.TryParse(port.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out var number))
            {
                builder.Append("port = ").AppendLine(number.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                Add(builder, "port", port);
            }
        }

        /// <summary>
        /// A null flag omits the key, so the worker's own default applies.
        /// </summary>
        private protected static void AddBool(StringBuilder builder, string key, bool? value)
        {
            if (value is { } flag)
            {
                builder.Append(key).Append(" = ").AppendLine(flag ? "true" : "false");
            }
        }
    }

    /// <summary>Host, port, database and user/password (SQL Server, Redshift, Teradata, Db2).</summary>
    public sealed record StandardSourceConnectionInfo(
        string Host,
        string Port,
        string Database,
        string Username,
        string Password,
        bool? Encrypt,
        bool? TrustServerCertificate,
        string? Authentication = null) : SourceConnectionInfo
    {
        /// <summary>
        /// authentication is written only when set, which ExtractSourceConnectionInfo does for
        /// Teradata LDAP credentials.
        /// </summary>
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "host", Host);
            AddPort(builder, Port);
            Add(builder, "database", Database);
            Add(builder, "username", Username);
            Add(builder, "password", Password);
            Add(builder, "authentication", Authentication);
            AddBool(builder, "encrypt", Encrypt);
            AddBool(builder, "trust_server_certificate", TrustServerCertificate);
            return builder.ToString();
        }
    }

    /// <summary>Azure Synapse with SQL authentication.</summary>
    public sealed record AzureSynapseSourceConnectionInfo(
        string Host,
        string Port,
        string Database,
        string Username,
        string Password,
        string PoolType,
        bool? Encrypt,
        bool? TrustServerCertificate) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "host", Host);
            AddPort(builder, Port);
            Add(builder, "database", Database);
            Add(builder, "pool_type", PoolType);
            // The auth mode is a fixed literal for each record type, not a value taken from the
            // credential.
            Add(builder, "auth_mode", "sql_auth");
            Add(builder, "username", Username);
            Add(builder, "password", Password);
            AddBool(builder, "encrypt", Encrypt);
            AddBool(builder, "trust_server_certificate", TrustServerCertificate);
            return builder.ToString();
        }
    }

    /// <summary>Azure Synapse with a service principal (Entra ID application).</summary>
    public sealed record AzureSynapseServicePrincipalSourceConnectionInfo(
        string Host,
        string Port,
        string Database,
        string ClientId,
        string ClientSecret,
        string PoolType,
        bool? Encrypt,
        bool? TrustServerCertificate) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "host", Host);
            AddPort(builder, Port);
            Add(builder, "database", Database);
            Add(builder, "pool_type", PoolType);
            Add(builder, "auth_mode", "azure_ad");
            Add(builder, "client_id", ClientId);
            Add(builder, "client_secret", ClientSecret);
            AddBool(builder, "encrypt", Encrypt);
            AddBool(builder, "trust_server_certificate", TrustServerCertificate);
            return builder.ToString();
        }
    }

    /// <summary>SQL Server with a service principal (Entra ID application).</summary>
    public sealed record SqlServerServicePrincipalSourceConnectionInfo(
        string Host,
        string Port,
        string Database,
        string ClientId,
        string ClientSecret,
        bool? Encrypt,
        bool? TrustServerCertificate) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "host", Host);
            AddPort(builder, Port);
            Add(builder, "database", Database);
            Add(builder, "auth_mode", "azure_ad");
            Add(builder, "client_id", ClientId);
            Add(builder, "client_secret", ClientSecret);
            AddBool(builder, "encrypt", Encrypt);
            AddBool(builder, "trust_server_certificate", TrustServerCertificate);
            return builder.ToString();
        }
    }

    /// <summary>SQL Server with Windows (Kerberos) authentication; no password is stored.</summary>
    public sealed record WindowsAuthSourceConnectionInfo(
        string Host,
        string Port,
        string Database,
        string? KerberosPrincipal,
        bool? Encrypt,
        bool? TrustServerCertificate) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "host", Host);
            AddPort(builder, Port);
            Add(builder, "database", Database);
            Add(builder, "auth_mode", "windows_auth");
            // A blank principal is omitted instead of being written as an empty string.
            Add(builder, "kerberos_principal", string.IsNullOrWhiteSpace(KerberosPrincipal) ? null : KerberosPrincipal);
            AddBool(builder, "encrypt", Encrypt);
            AddBool(builder, "trust_server_certificate", TrustServerCertificate);
            return builder.ToString();
        }
    }

    /// <summary>Oracle addressed by host, port and service name.</summary>
    public sealed record OracleSourceConnectionInfo(
        string Host,
        string Port,
        string ServiceName,
        string Username,
        string Password) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "host", Host);
            AddPort(builder, Port);
            Add(builder, "service_name", ServiceName);
            Add(builder, "username", Username);
            Add(builder, "password", Password);
            return builder.ToString();
        }
    }

    /// <summary>Oracle addressed through a TNS alias or an inline connect descriptor.</summary>
    public sealed record OracleNetServiceSourceConnectionInfo(
        OracleNetServiceMode Mode,
        string? TnsAlias,
        string? ConnectDescriptor,
        string? TnsAdmin,
        string Username,
        string Password) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            // Only one address form is written. ConnectDescriptor mode writes the descriptor, and
            // every other mode writes the TNS alias. TnsAdmin is not blank-filtered, so an empty
            // string is still written.
            if (Mode == OracleNetServiceMode.ConnectDescriptor)
            {
                Add(builder, "connect_descriptor", ConnectDescriptor?.Trim());
            }
            else
            {
                Add(builder, "tns_alias", TnsAlias?.Trim());
            }
            Add(builder, "tns_admin", TnsAdmin);
            Add(builder, "username", Username);
            Add(builder, "password", Password);
            return builder.ToString();
        }
    }

    /// <summary>PostgreSQL with user/password and its SSL mode.</summary>
    public sealed record PostgresqlSourceConnectionInfo(
        string Host,
        string Port,
        string Database,
        string Username,
        string Password,
        string? SslMode = null) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "host", Host);
            AddPort(builder, Port);
            Add(builder, "database", Database);
            Add(builder, "username", Username);
            Add(builder, "password", Password);
            // A blank SSL mode is omitted so the key is left out instead of set to an empty
            // string.
            Add(builder, "sslmode", string.IsNullOrWhiteSpace(SslMode) ? null : SslMode);
            return builder.ToString();
        }
    }

    /// <summary>BigQuery: project, dataset and location, with a service-account key file unless ADC is used.</summary>
    public sealed record BigQuerySourceConnectionInfo(
        string ProjectId,
        string? Dataset,
        string? Location,
        string? CredentialsFile) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            Add(builder, "project_id", ProjectId);
            // Blank optional BigQuery fields are omitted. CredentialsFile is null for ADC
            // credentials, so no key file is written for them.
            Add(builder, "dataset", string.IsNullOrWhiteSpace(Dataset) ? null : Dataset);
            Add(builder, "location", string.IsNullOrWhiteSpace(Location) ? null : Location);
            Add(builder, "credentials_file", string.IsNullOrWhiteSpace(CredentialsFile) ? null : CredentialsFile);
            return builder.ToString();
        }
    }

    /// <summary>Redshift with IAM credentials, for a provisioned cluster or a serverless workgroup.</summary>
    public sealed record RedshiftIamSourceConnectionInfo(
        string? ClusterId,
        string? Workgroup,
        string Database,
        string Region,
        string Username,
        string AccessKeyId,
        string SecretAccessKey) : SourceConnectionInfo
    {
        public override string ToTomlBody()
        {
            var builder = new StringBuilder();
            // cluster_id and workgroup are each omitted when blank, so a provisioned connection
            // carries only cluster_id and a serverless one only workgroup.
            Add(builder, "auth_mode", "iam");
            Add(builder, "cluster_id", string.IsNullOrWhiteSpace(ClusterId) ? null : ClusterId);
            Add(builder, "workgroup", string.IsNullOrWhiteSpace(Workgroup) ? null : Workgroup);
            Add(builder, "database", Database);
            Add(builder, "region", Region);
            Add(builder, "username", string.IsNullOrWhiteSpace(Username) ? null : Username);
            Add(builder, "access_key_id", AccessKeyId);
            Add(builder, "secret_access_key", SecretAccessKey);
            return builder.ToString();
        }
    }

    // ---------------------------------------------------------------- text helpers

    /// <summary>The header of a source table. A bare engine key is written as is; any other name is quoted.</summary>
    private static string SourceHeader(string engine) =>
        Regex.IsMatch(engine, "^[A-Za-z0-9_-]+$")
            ? $"[{SourceTablePrefix}{engine}]"
            : $"[{SourceTablePrefix}{TomlString(engine)}]";

    /// <summary>The full name of the first source table, e.g. <c>connections.source.bigquery</c>.</summary>
    private static string? SourceTableName(string toml) =>
        SplitLines(toml).Select(HeaderOf).FirstOrDefault(name => name is not null && name.StartsWith(SourceTablePrefix, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Sets a key in a table: the first assignment in the table is replaced, or the key is added
    /// after the table's last key; a missing table is appended. The text is returned unchanged
    /// when the key already holds the value.
    /// </summary>
    private static string SetKey(string toml, string table, string key, string renderedValue)
    {
        // renderedValue must already be TOML text, for example the output of TomlString, because
        // it is both written and compared as is.
        var lines = SplitLines(toml);
        var newLine = $"{key} = {renderedValue}";
        var start = lines.FindIndex(line => string.Equals(HeaderOf(line), table, StringComparison.OrdinalIgnoreCase));
        if (start < 0)
        {
            // A missing table is appended after a single blank separator. No separator is added
            // when the config is empty.
            TrimTrailingBlankLines(lines);
            if (lines.Count > 0)
            {
                lines.Add(string.Empty);
            }
            lines.Add($"[{table}]");
            lines.Add(newLine);
            return JoinLines(lines);
        }

        var end = NextHeader(lines, start + 1);
        for (var i = start + 1; i < end; i++)
        {
            // The search stops at the next header, so a key with the same name in a later table is
            // never touched.
            if (KeyOf(lines[i]) == key)
            {
                // Comparing the rendered text lets an unchanged value return the original string,
                // line endings included; every other path rewrites line endings as "\n". A value
                // stored in another form, such as a single-quoted literal, never compares equal
                // and is rewritten.
                if (ValueOf(lines[i]) == renderedValue)
                {
                    return toml;
                }
                // The replacement line drops the old line's indentation and trailing comment.
                lines[i] = newLine;
                return JoinLines(lines);
            }
        }

        // Example: with [application] at 0, a key at 1, a blank line at 2 and the next header at
        // 3, the new key goes in at 2 and the blank line stays above the header.
        var insertAt = end;
        while (insertAt > start + 1 && string.IsNullOrWhiteSpace(lines[insertAt - 1]))
        {
            insertAt--;
        }
        lines.Insert(insertAt, newLine);
        return JoinLines(lines);
    }

    private static string? HeaderOf(string line)
    {
        var match = TableHeader.Match(line);
        return match.Success ? match.Groups["name"].Value.Trim() : null;
    }

    private static string? KeyOf(string line)
    {
        var match = KeyLine.Match(line);
        return match.Success ? match.Groups["key"].Value : null;
    }

    /// <summary>The value text of a <c>key = value</c> line, without a trailing comment.</summary>
    private static string ValueOf(string line)
    {
        // The first '=' is the separator, because KeyOf has already confirmed a bare key before
        // it.
        var value = line[(line.IndexOf('=') + 1)..].Trim();
        if (value.StartsWith('"'))
        {
            // Only double-quoted values get this escape-aware scan; it returns the quoted text up
            // to its closing quote. Example: a = "x#y" # note gives "x#y". A value with no closing
            // quote falls through to the '#' cut below.
            var escaped = false;
            for (var i = 1; i < value.Length; i++)
            {
                if (escaped)
                {
                    escaped = false;
                }
                else if (value[i] == '\\')
                {
                    escaped = true;
                }
                else if (value[i] == '"')
                {
                    return value[..(i + 1)];
                }
            }
        }
        // Unquoted values, single-quoted ones included, are cut at their first '#'.
        var comment = value.IndexOf('#');
        return comment >= 0 ? value[..comment].TrimEnd() : value;
    }

    /// <summary>
    /// Returns lines.Count when no later header exists, so callers treat the end of the text as the
    /// end of the table.
    /// </summary>
    private static int NextHeader(List<string> lines, int from)
    {
        for (var i = from; i < lines.Count; i++)
        {
            if (HeaderOf(lines[i]) is not null)
            {
                return i;
            }
        }
        return lines.Count;
    }

    private static List<string> SplitLines(string text)
    {
        // CRLF is turned into LF before splitting, while a lone '\r' stays part of its line.
        // Because JoinLines writes "\n", every edited config comes back with "\n" line endings.
        var lines = text.Replace("\r\n", "\n", StringComparison.Ordinal).Split('\n').ToList();
        // A trailing newline leaves one empty element, which JoinLines puts back.
        if (lines.Count > 0 && lines[^1].Length == 0)
        {
            lines.RemoveAt(lines.Count - 1);
        }
        return lines;
    }

    /// <summary>
    /// Any non-empty result ends with exactly one "\n", and an empty list gives an empty string, so
    /// "" survives a split and join unchanged.
    /// </summary>
    private static string JoinLines(List<string> lines) => lines.Count == 0 ? string.Empty : string.Join("\n", lines) + "\n";

    /// <summary>
    /// Lines holding only whitespace count as blank and are removed too.
    /// </summary>
    private static void TrimTrailingBlankLines(List<string> lines)
    {
        while (lines.Count > 0 && string.IsNullOrWhiteSpace(lines[^1]))
        {
            lines.RemoveAt(lines.Count - 1);
        }
    }

    /// <summary>
    /// This only appends "\n" when it is missing. An empty text becomes a single newline, which
    /// shows up as a blank line.
    /// </summary>
    private static string EnsureTrailingNewline(string text) => text.EndsWith('\n') ? text : text + "\n";
}
