using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Databases.Utils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations
{
    /// <summary>
    /// Creates the egress network rule and secret for a source database and folds them into the
    /// metadata database's external access integration. When a DCP proxy is supplied the source
    /// endpoint is tunnelled through it.
    /// </summary>
    public partial class SnowflakeSourceAccessSetup : OperationsContext, ISourceAccessSetup
    {
        IExecutorProvider _executorProvider;
        private readonly ILogger<SnowflakeSourceAccessSetup> _logger;

        private const string DefaultSchema = "PUBLIC";
        private const string AllowedNetworkRulesProperty = "ALLOWED_NETWORK_RULES";
        private const string AllowedAuthenticationSecretsProperty = "ALLOWED_AUTHENTICATION_SECRETS";
        private const string DescribePropertyColumn = "property";
        private const string DescribePropertyValueColumn = "property_value";
        private const string DescribeValueListColumn = "value_list";
        private const string DescribeModeColumn = "mode";
        private const string DescribeEnabledColumn = "enabled";
        private const int HttpsPort = 443;
        private const string DcpRuleMode = "DATA_CONNECTIVITY_PROXY_EGRESS";
        // CERTIFICATES is the route-check stage whose SUCCESS means the certificates are in place.
        // SUCCESS is compared case-insensitively, and any other value still lets setup continue:
        // the agent confirms readiness once it connects.
        internal const string CertificateStatusSuccess = "SUCCESS";
        private const string CertificatesRouteCheckStage = "CERTIFICATES";
        private const string ExternalAccessIntegrationsProperty = "EXTERNAL_ACCESS_INTEGRATIONS";
        private const int ObjectNotFoundErrorCode = 2003;
        private const int ObjectExistsErrorCode = 2002;
        private const string PrivilegeDeniedSqlState = "42501";
        private const string DuplicateObjectSqlState = "42710";
        private const int ProxyIntegrationMergeAttempts = 3;
        // Letter or underscore first, then letters, digits, underscores or `$`.
        private static readonly Regex DcpProxyNamePattern = new(
            @"^[A-Za-z_][A-Za-z0-9_$]{0,254}$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);
        private static readonly Regex SecretFqnPattern = new(
            @"^[A-Za-z_][A-Za-z0-9_$]{0,254}(\.[A-Za-z_][A-Za-z0-9_$]{0,254}){2}$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        // Fixed names of the Kerberos keytab and krb5.conf secrets used by Windows authentication.
        public const string KerberosKeytabSecretName = "DEW_KERBEROS_KEYTAB";
        public const string KerberosKrb5SecretName = "DEW_KERBEROS_KRB5_CONF";

        // Hosts a worker downloads drivers from at runtime, added to a direct link's egress rule.
        private static readonly string[] DebianAptHosts =
        [
            "deb.debian.org:80",
            "deb.debian.org:443",
        ];

        private static readonly string[] MicrosoftOdbcDriverHosts =
        [
            "packages.microsoft.com:443",
            "pmc-geofence.trafficmanager.net:443",
            .. DebianAptHosts,
        ];

        // Every host a source type's connector needs to download at runtime.
        private static readonly IReadOnlyDictionary<string, string[]> DriverDownloadHostsByType =
            new Dictionary<string, string[]>
            {
                ["SQLSERVER"] = MicrosoftOdbcDriverHosts,
                ["AZURESYNAPSE"] = MicrosoftOdbcDriverHosts,
                ["TERADATA"] = ["pypi.org:443", "files.pythonhosted.org:443"],
                ["REDSHIFT"] = ["s3.amazonaws.com:443", .. DebianAptHosts],
                ["POSTGRESQL"] = DebianAptHosts,
                ["ORACLE"] = [],
                ["BIGQUERY"] = ["oauth2.googleapis.com:443", "storage.googleapis.com:443"],
            };

        private static readonly Regex S3BucketName = new(
            @"^[a-z0-9][a-z0-9.-]{1,61}[a-z0-9]$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        // Host[:port] entries, wildcards included, that an existing rule may carry forward.
        private static readonly Regex SafeHost = new(
            @"^[A-Za-z0-9_.*:-]+$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        // A rule or secret name read back from the account that can be written into a statement
        // unquoted; one that does not match is not carried forward.
        private static readonly Regex SafeObjectName = new(
            @"^[A-Za-z_][A-Za-z0-9_$]*(\.[A-Za-z_][A-Za-z0-9_$]*){0,2}$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        // The lock name must stay inside Snowflake's 255 character identifier.
        private const string ProxyLockPrefix = "SCAI_DCP_LOCK_";
        private const int MaxIdentifierLength = 255;
        // 16 hex digits of the digest in the lock name.
        private const int ProxyLockHashLength = 16;

        // A stored name that can be written back bare, without quoting.
        private static readonly Regex UppercaseIdentifier = new(
            @"^[A-Z_][A-Z0-9_$]*$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public SnowflakeSourceAccessSetup(IExecutorProvider executorProvider, ILogger<SnowflakeSourceAccessSetup> logger)
        {
            _executorProvider = executorProvider;
            _logger = logger;
            ProxyLockWait = TimeSpan.FromMinutes(5);
            ProxyLockPollInterval = TimeSpan.FromSeconds(2);
        }

        /// <summary>Whether a proxy name is an unquoted identifier setup can use as it stands.</summary>
        public static bool IsValidDcpProxyName(string proxyName) =>
            proxyName is not null && DcpProxyNamePattern.IsMatch(proxyName);

        /// <summary>Whether an existing EAI name is an unquoted identifier setup can use as it stands.</summary>
        public static bool IsValidExistingEaiName(string eaiName) =>
            eaiName is not null && DcpProxyNamePattern.IsMatch(eaiName);

        public static bool IsValidExistingSecretFqn(string secretFqn) =>
            secretFqn is not null && SecretFqnPattern.IsMatch(secretFqn);

        /// <summary>
        /// The keytab secret Windows authentication reads, under the metadata database's PUBLIC schema.
        /// </summary>
        public static string BuildKerberosKeytabSecretFqn(string metadataDatabase, string serviceName = null) =>
            $"{metadataDatabase}.{DefaultSchema}.{BuildObjectPrefix(serviceName)}{KerberosKeytabSecretName}";

        public static string BuildKerberosKrb5SecretFqn(string metadataDatabase, string serviceName = null) =>
            $"{metadataDatabase}.{DefaultSchema}.{BuildObjectPrefix(serviceName)}{KerberosKrb5SecretName}";

        /// <summary>
        /// The route-check table function call for a proxy and an endpoint, run in the metadata database.
        /// </summary>
        public static string BuildRouteCheckCall(string metadataDatabase, string proxyName, string endpoint) =>
            $"{metadataDatabase}.INFORMATION_SCHEMA.DCP_CLIENT_ROUTE_CHECK(" +
            $"AGENT_ID => '{DdlUtils.EscapeLiteral(proxyName)}', " +
            $"DESTINATION => '{DdlUtils.EscapeLiteral(endpoint)}')";

        /// <summary>
        /// A deterministic EAI name so a re-run finds the objects of an interrupted setup by name
        /// and folds them in, rather than minting a second set.
        /// </summary>
        public static string BuildEaiName(string sourceType, string metadataDatabase, string serviceName = null) =>
            $"SCAI_EAI_{BuildObjectPrefix(serviceName)}{sourceType.ToUpperInvariant()}_{metadataDatabase.ToUpperInvariant()}";

        public static string BuildDcpEaiName(string sourceType, string metadataDatabase, string serviceName = null) =>
            $"SCAI_EAI_DCP_{BuildObjectPrefix(serviceName)}{sourceType.ToUpperInvariant()}_{metadataDatabase.ToUpperInvariant()}";

        private static string BuildObjectPrefix(string serviceName) =>
            string.IsNullOrWhiteSpace(serviceName) ||
            serviceName.Equals("DATA_EXCHANGE_WORKER_SERVICE", StringComparison.OrdinalIgnoreCase)
                ? string.Empty
                : serviceName.ToUpperInvariant() + "_";

        // Whether the source type has driver download hosts of its own.
        public static bool HasRuntimeDriverDownloadHosts(string sourceType) =>
            DriverDownloadHostsByType.ContainsKey(sourceType.ToUpperInvariant());

        public async Task<SourceAccessResult> EnsureSourceAccessAsync(SourceAccessRequest sourceConfig, bool skipEgress, CancellationToken cancellationToken = default)
        {
            // The uppercase type is part of every derived object name, so "sqlserver" and
            // "SQLSERVER" resolve to the same secret, rule and integration.
            string type = sourceConfig.SourceType.ToUpperInvariant();
            string prefix = BuildObjectPrefix(sourceConfig.ServiceName);
            // With no prefix and database META, a SQLSERVER source gets
            // META.PUBLIC.SQLSERVER_SECRET and META.PUBLIC.SQLSERVER_EGRESS_RULE.
            string secretFqn = $"{sourceConfig.MetadataDatabase}.{DefaultSchema}.{prefix}{type}_SECRET";
            string ruleFqn = $"{sourceConfig.MetadataDatabase}.{DefaultSchema}.{prefix}{type}_EGRESS_RULE";
            string eaiName = BuildEaiName(sourceConfig.SourceType, sourceConfig.MetadataDatabase, sourceConfig.ServiceName);

            CloudDirectSecrets cloudSecrets = CloudDirectSecretsFor(sourceConfig, prefix);
            // One secret per cloud-direct value, keyed by its variable name.
            IReadOnlyDictionary<string, string> blobSecrets = sourceConfig.CloudDirectSecrets ?? new Dictionary<string, string>();
            // Ordinal keys keep two variables that differ only in case as separate entries, but
            // both map to the same uppercased secret name, so the one created last wins.
            Dictionary<string, string> blobSecretFqns = blobSecrets.Keys.ToDictionary(
                envName => envName,
                envName => $"{sourceConfig.MetadataDatabase}.{DefaultSchema}.{prefix}{type}_{envName.ToUpperInvariant()}_SECRET",
                StringComparer.Ordinal);
            // The result only names them when there is anything to name.
            IReadOnlyDictionary<string, string> resultSecretFqns = blobSecretFqns.Count == 0 ? null : blobSecretFqns;
            // This runs before the skipEgress return, so an invalid proxy name is refused even
            // when nothing is provisioned.
            DcpNames? dcp = DcpNamesFor(sourceConfig, type, prefix);

            // With egress provisioning skipped, existing objects are referenced rather than created.
            if (skipEgress)
            {
                // Only the secret and integration can be overridden; the rule name reported is
                // always the derived one.
                secretFqn = sourceConfig.ExistingSecretFqn ?? secretFqn;
                eaiName = sourceConfig.ExistingEaiName ?? eaiName;
                _logger.LogInformation("Skipping egress provisioning; using existing objects {SecretFqn}, {RuleFqn}, {EaiName}",
                    secretFqn, ruleFqn, eaiName);
                return new SourceAccessResult(secretFqn, ruleFqn, eaiName, resultSecretFqns,
                    cloudSecrets.S3, cloudSecrets.S3Session, cloudSecrets.Gcs,
                    DcpRuleFqn: dcp?.RuleFqn, DcpEaiName: dcp?.EaiName, ProxyName: dcp?.ProxyName);
            }

            // A tunnelled source needs a host name rather than an IP address literal, so it is
            // refused before anything is written to the account.
            if (dcp.HasValue)
            {
                // This check comes before any secret is created, so a refused host leaves the
                // account untouched.
                RequireHostName(sourceConfig.Host);
            }

            var executor = _executorProvider.GetOrCreateExecutorAsync(GetConnectionString());

            // The existing rule's hosts and the EAI's rules and secrets are preserved rather than
            // discarded when they are rebuilt below. An unreadable object degrades to an empty list.
            List<string> existingHosts = await TryReadValueListAsync(
                executor, $"DESCRIBE NETWORK RULE {ruleFqn}", DescribeValueListColumn);
            (List<string> existingRules, List<string> existingAuthSecrets) =
                await TryReadEaiAsync(executor, eaiName);

            if (sourceConfig.WindowsAuth)
            {
                _logger.LogInformation("Windows authentication uses existing keytab secrets {KeytabSecret} and {Krb5Secret}; no SQL password secret is created",
                    BuildKerberosKeytabSecretFqn(sourceConfig.MetadataDatabase, sourceConfig.ServiceName),
                    BuildKerberosKrb5SecretFqn(sourceConfig.MetadataDatabase, sourceConfig.ServiceName));
            }
            else
            {
                // CREATE OR REPLACE overwrites the stored credentials on every run, so a re-run
                // with a new password rotates it.
                await CreateSecretAsync(executor, secretFqn, sourceConfig.Username, sourceConfig.Password);
            }

            // One generic-string secret per cloud-direct value.
            foreach ((string envName, string value) in blobSecrets)
            {
                await CreateGenericStringSecretAsync(executor, blobSecretFqns[envName], value);
            }

            // One password secret for the S3 key pair, created only when both halves are given.
            string s3Secret = cloudSecrets.S3;
            // Both the secret name and both halves of the key pair are required. A name is only
            // derived when both values are concrete, so a placeholder value creates nothing.
            if (s3Secret is not null
                && sourceConfig.S3AccessKeyId is { } s3KeyId
                && sourceConfig.S3SecretAccessKey is { } s3KeySecret)
            {
                await CreateSecretAsync(executor, s3Secret, s3KeyId, s3KeySecret);
            }

            // The session secret only exists alongside the key pair one.
            string s3SessionSecret = cloudSecrets.S3Session;
            // cloudSecrets.S3Session is non-null only when the key-pair secret is named, so a
            // session token alone is never stored.
            if (s3SessionSecret is not null && sourceConfig.S3SessionToken is { } sessionToken)
            {
                await CreateGenericStringSecretAsync(executor, s3SessionSecret, sessionToken);
            }

            string gcsSecret = cloudSecrets.Gcs;
            if (gcsSecret is not null && sourceConfig.GcsCredentialJson is { } gcsCredentialJson)
            {
                await CreateGenericStringSecretAsync(executor, gcsSecret, gcsCredentialJson);
            }

            string sourceEndpoint = $"{sourceConfig.Host}:{sourceConfig.Port}";
            // For a tunnelled source the source endpoint is kept out of the direct rule and
            // reached only through the proxy rule.
            List<string> directHosts = DirectEgressHosts(type, sourceConfig, existingHosts, includeSource: !dcp.HasValue);

            // A direct rule and EAI are provisioned only when there is at least one host to reach;
            // a tunnelled link keeps its own rule and EAI below.
            if (directHosts.Count > 0)
            {
                await CreateNetworkRuleAsync(executor, ruleFqn, sourceConfig.Host, sourceConfig.Port, directHosts);
                // With Windows authentication the password secret is not created, so it is not
                // listed in the integration either.
                await CreateEaiAsync(executor, eaiName, ruleFqn, sourceConfig.WindowsAuth ? null : secretFqn,
                    blobSecretFqns.Values, cloudSecrets, existingRules, existingAuthSecrets);
            }

            if (dcp is not { } tunnel)
            {
                return new SourceAccessResult(secretFqn, ruleFqn, eaiName, resultSecretFqns, cloudSecrets.S3, cloudSecrets.S3Session, cloudSecrets.Gcs);
            }

            await EnsureDcpNetworkRuleAsync(executor, tunnel.RuleFqn, sourceEndpoint);
            await EnsureDcpEaiAsync(executor, tunnel.EaiName, tunnel.RuleFqn);
            await EnsureProxyAsync(executor, tunnel.ProxyName, tunnel.EaiName, tunnel.RuleFqn,
                sourceConfig.MetadataDatabase, sourceEndpoint, cancellationToken);

            // When the direct link needs no hosts, the tunnel's rule and integration stand in as
            // the primary ones, because no direct rule or integration was created.
            return directHosts.Count > 0
                ? new SourceAccessResult(secretFqn, ruleFqn, eaiName,
                    resultSecretFqns, cloudSecrets.S3, cloudSecrets.S3Session, cloudSecrets.Gcs,
                    DcpRuleFqn: tunnel.RuleFqn, DcpEaiName: tunnel.EaiName, ProxyName: tunnel.ProxyName)
                : new SourceAccessResult(secretFqn, tunnel.RuleFqn, tunnel.EaiName,
                    resultSecretFqns, cloudSecrets.S3, cloudSecrets.S3Session, cloudSecrets.Gcs,
                    DcpRuleFqn: tunnel.RuleFqn, DcpEaiName: tunnel.EaiName, ProxyName: tunnel.ProxyName);
        }

        private static DcpNames? DcpNamesFor(SourceAccessRequest sourceConfig, string type, string prefix)
        {
            // A missing or blank proxy name means a direct link only.
            if (string.IsNullOrWhiteSpace(sourceConfig.DcpProxyName))
            {
                return null;
            }

            // An invalid name would produce a command that fails far from the cause, so it is
            // refused before anything is written to the account.
            if (!IsValidDcpProxyName(sourceConfig.DcpProxyName))
            {
                throw new ArgumentException(
                    $"'{sourceConfig.DcpProxyName}' is not a valid Data Connectivity Proxy name. " +
                    "Use an unquoted Snowflake identifier: a letter or underscore, then letters, digits, underscores or $.",
                    nameof(sourceConfig));
            }

            return new DcpNames(
                $"{sourceConfig.MetadataDatabase}.{DefaultSchema}.{prefix}{type}_DCP_RULE",
                BuildDcpEaiName(sourceConfig.SourceType, sourceConfig.MetadataDatabase, sourceConfig.ServiceName),
                sourceConfig.DcpProxyName.ToUpperInvariant());
        }

        /// <summary>
        /// A tunnelled source is reached by host name, so an IP literal host is refused here rather
        /// than provisioning a tunnel for it.
        /// </summary>
        private static void RequireHostName(string host)
        {
            if (IPAddress.TryParse(host.Trim('[', ']'), out _))
            {
                throw new ArgumentException(
                    $"A tunnelled source needs a DNS hostname, but '{host}' is an address literal. " +
                    "Use the hostname the agent resolves, adding a hosts entry on the agent host if the source has no DNS name.",
                    nameof(host));
            }
        }

        /// <summary>A secret holding one opaque string.</summary>
        private async Task CreateGenericStringSecretAsync(IDbExecutor executor, string secretFqn, string value)
        {
            _logger.LogInformation("Creating secret {SecretFqn}", secretFqn);

            // The value is bound as a parameter, so it never appears in the statement text. Only
            // the name is interpolated.
            var sql = $"CREATE OR REPLACE SECRET {secretFqn} TYPE = GENERIC_STRING SECRET_STRING = ?";
            await executor.ExecuteNonQueryAsync(sql, new Dictionary<string, object> { ["1"] = value });
        }

        /// <summary>
        /// The secrets the cloud-direct credentials are stored in. A secret is named only when its
        /// values are concrete, and the session secret only alongside the S3 key pair one.
        /// </summary>
        private static CloudDirectSecrets CloudDirectSecretsFor(SourceAccessRequest sourceConfig, string prefix)
        {
            string metadataDatabase = sourceConfig.MetadataDatabase;

            string s3AccessKeySecretFqn = null;
            // Both halves must be concrete; one concrete half names no S3 secret.
            if (CloudDirectSettings.IsConcreteSecret(sourceConfig.S3AccessKeyId)
                && CloudDirectSettings.IsConcreteSecret(sourceConfig.S3SecretAccessKey))
            {
                s3AccessKeySecretFqn = $"{metadataDatabase}.{DefaultSchema}.{prefix}CLOUD_DIRECT_S3_SECRET";
            }

            string s3SessionTokenSecretFqn = null;
            // The session secret depends on the key-pair secret existing, because a session token
            // is useless without the key pair.
            if (s3AccessKeySecretFqn is not null
                && CloudDirectSettings.IsConcreteSecret(sourceConfig.S3SessionToken))
            {
                s3SessionTokenSecretFqn = $"{metadataDatabase}.{DefaultSchema}.{prefix}CLOUD_DIRECT_S3_SESSION_SECRET";
            }

            string gcsSecretFqn = null;
            if (CloudDirectSettings.IsConcreteSecret(sourceConfig.GcsCredentialJson))
            {
                gcsSecretFqn = $"{metadataDatabase}.{DefaultSchema}.{prefix}CLOUD_DIRECT_GCS_SECRET";
            }

            return new CloudDirectSecrets(s3AccessKeySecretFqn, s3SessionTokenSecretFqn, gcsSecretFqn);
        }

        private async Task CreateSecretAsync(IDbExecutor executor, string secretFqn, string username, string password)
        {
            _logger.LogInformation("Creating secret {SecretFqn}", secretFqn);

            var sql = $"CREATE OR REPLACE SECRET {secretFqn} TYPE = PASSWORD USERNAME = ? PASSWORD = ?";
            await executor.ExecuteNonQueryAsync(sql, new Dictionary<string, object>
            {
                ["1"] = username,
                ["2"] = password
            });
        }

        private async Task CreateNetworkRuleAsync(IDbExecutor executor, string ruleFqn, string host, int port, List<string> hosts)
        {
            _logger.LogInformation("Creating network rule {RuleFqn} for {Host}:{Port}", ruleFqn, host, port);

            // Each host is escaped as a literal, so a quote in a user-supplied host cannot end the
            // list early.
            var valueList = string.Join(", ", hosts.Select(h => $"'{DdlUtils.EscapeLiteral(h)}'"));
            var sql = $"CREATE OR REPLACE NETWORK RULE {ruleFqn} MODE = EGRESS TYPE = HOST_PORT VALUE_LIST = ({valueList})";
            await executor.ExecuteNonQueryAsync(sql);
        }

        /// <summary>
        /// Everything a direct link needs to reach: the source unless it is tunnelled, the source
        /// type's driver download hosts, the cloud-direct endpoints for the configured credentials,
        /// any extra hosts requested, and the hosts the existing rule already held.
        /// </summary>
        private static List<string> DirectEgressHosts(
            string type,
            SourceAccessRequest sourceConfig,
            List<string> existingHosts,
            bool includeSource)
        {
            string sourceHost = sourceConfig.Host;
            int sourcePort = sourceConfig.Port;
            string sourceEndpoint = $"{sourceHost}:{sourcePort}";

            // Order is source first, then driver hosts, cloud endpoints, extra hosts and existing
            // hosts. Distinct keeps the first occurrence, so that order survives into the rule.
            var hosts = includeSource ? new List<string> { sourceEndpoint } : new List<string>();
            // A type missing from the table, or ORACLE with its empty list, contributes no driver
            // hosts.
            if (DriverDownloadHostsByType.TryGetValue(type, out var driverHosts))
            {
                hosts.AddRange(driverHosts);
            }

            if (sourceConfig.S3Region is { } region && CloudDirectSettings.IsConcreteAwsRegion(region))
            {
                // For region us-east-1 this adds s3.us-east-1.amazonaws.com:443 and
                // *.s3.us-east-1.amazonaws.com:443.
                hosts.Add($"s3.{region}.amazonaws.com:{HttpsPort}");
                hosts.Add($"*.s3.{region}.amazonaws.com:{HttpsPort}");

                // A bucket name failing the 3–63 character lowercase pattern adds no bucket host,
                // but the wildcard above still covers it.
                if (sourceConfig.S3BucketName is { } bucketName && S3BucketName.IsMatch(bucketName))
                {
                    hosts.Add($"{bucketName}.s3.{region}.amazonaws.com:{HttpsPort}");
                }
            }

            if (sourceConfig.GcsEgress)
            {
                hosts.Add($"storage.googleapis.com:{HttpsPort}");

                // The OAuth host is only needed when a credential JSON exists to exchange for a
                // token.
                if (CloudDirectSettings.IsConcreteSecret(sourceConfig.GcsCredentialJson))
                {
                    hosts.Add($"oauth2.googleapis.com:{HttpsPort}");
                }
            }

            foreach (string driverHost in sourceConfig.CloudDirectEgressHosts ?? [])
            {
                hosts.Add(driverHost);
            }

            // A link may already reach hosts the user added earlier; carry them forward, except the
            // source endpoint when it is not to be reached directly.
            foreach (string existingHost in existingHosts)
            {
                // The source endpoint is compared case-insensitively, so a stale direct entry for
                // a now-tunnelled source is dropped whatever its case.
                if (SafeHost.IsMatch(existingHost) && (includeSource || !existingHost.Equals(sourceEndpoint, StringComparison.OrdinalIgnoreCase)))
                {
                    hosts.Add(existingHost);
                }
            }

            // Duplicates differing only in case collapse to the first spelling, as they would in
            // the rule anyway.
            return hosts.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        private async Task CreateEaiAsync(
            IDbExecutor executor,
            string eaiName,
            string ruleFqn,
            string sourceSecretFqn,
            IEnumerable<string> blobSecretFqns,
            CloudDirectSecrets cloudSecrets,
            List<string> existingRules,
            List<string> existingAuthSecrets)
        {
            _logger.LogInformation("Creating external access integration {EaiName}", eaiName);

            // `OR REPLACE` drops and recreates the integration, which wipes the rules and secrets it
            // held -- so whatever it already allowed is carried across first. A rule it allowed is
            // dropped only when its name cannot be written back as an identifier.
            var rules = new List<string> { ruleFqn };
            // The new rule is listed first, so Distinct keeps this setup's spelling over a stored
            // one.
            rules.AddRange(existingRules.Where(rule => SafeObjectName.IsMatch(rule)));

            var allowedRules = string.Join(", ", rules.Distinct(StringComparer.OrdinalIgnoreCase));

            var secrets = new List<string>();
            if (sourceSecretFqn is not null)
            {
                secrets.Add(sourceSecretFqn);
            }

            secrets.AddRange(blobSecretFqns);
            secrets.AddRange(cloudSecrets.AuthSecrets());
            secrets.AddRange(existingAuthSecrets.Where(secret => SafeObjectName.IsMatch(secret)));

            List<string> secretList = secrets.Distinct(StringComparer.OrdinalIgnoreCase).ToList();

            var sql = $"CREATE OR REPLACE EXTERNAL ACCESS INTEGRATION {eaiName} {AllowedNetworkRulesProperty} = ({allowedRules})";
            // An ALLOWED_AUTHENTICATION_SECRETS clause with an empty list is left out entirely
            // rather than written as ().
            if (secretList.Count > 0)
            {
                sql += $" {AllowedAuthenticationSecretsProperty} = ({string.Join(", ", secretList)})";
            }

            sql += " ENABLED = TRUE";

            await executor.ExecuteNonQueryAsync(sql);
        }

        // Best-effort reads of the existing objects: a failure or missing property yields an empty
        // list, so the rebuild still proceeds with the explicitly supplied objects.
        private async Task<List<string>> TryReadValueListAsync(IDbExecutor executor, string sql, string column)
        {
            // No rows at all, from absence or a swallowed failure, returns an empty list, so
            // nothing is carried forward.
            var rows = await TryQueryAsync(executor, sql);
            if (rows.Count == 0) { return new List<string>(); }
            return SplitList(Cell(rows[0], column)).ToList();
        }

        private async Task<(List<string> Rules, List<string> AuthSecrets)> TryReadEaiAsync(
            IDbExecutor executor,
            string eaiName)
        {
            string sql = $"DESCRIBE EXTERNAL ACCESS INTEGRATION {eaiName}";
            var rows = await TryQueryAsync(executor, sql);
            var rules = new List<string>();
            var secrets = new List<string>();

            foreach (var row in rows)
            {
                string property = Cell(row, DescribePropertyColumn);
                string value = Cell(row, DescribePropertyValueColumn);
                // Rows without a property column are skipped rather than failing the whole read.
                if (property is null)
                {
                    continue;
                }

                if (property.Equals(AllowedNetworkRulesProperty, StringComparison.OrdinalIgnoreCase))
                {
                    rules.AddRange(SplitList(value));
                }
                else if (property.Equals(AllowedAuthenticationSecretsProperty, StringComparison.OrdinalIgnoreCase))
                {
                    secrets.AddRange(SplitList(value));
                }
            }

            return (rules, secrets);
        }

        /// <summary>
        /// Runs a read on a best-effort basis: any failure yields an empty row set instead of
        /// throwing, so the explicitly supplied objects can still proceed.
        /// </summary>
        private async Task<List<Dictionary<string, object>>> TryQueryAsync(IDbExecutor executor, string sql)
        {
            try
            {
                // Any failure is swallowed, including cancellation of the underlying call. A null
                // result counts as empty.
                return await executor.ExecuteQueryAsync(sql) ?? new List<Dictionary<string, object>>();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Could not read the existing object for {Sql}; prior hosts, rules and secrets will not be preserved", sql);
                return new List<Dictionary<string, object>>();
            }
        }

        /// <summary>Case-insensitive read of a column from a row, used for the named DESCRIBE columns.</summary>
        private static string Cell(Dictionary<string, object> row, string name)
        {
            // The first key matching case-insensitively wins. A null cell yields null, not an
            // empty string.
            foreach (var pair in row)
            {
                if (pair.Key.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Value?.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Parses a DESCRIBE list value -- bare, quoted, or a stored bracketed array such as
        /// <c>["RULE_A","DB.SCHEMA.RULE_B"]</c> -- into individual names.
        /// </summary>
        private static IEnumerable<string> SplitList(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                yield break;
            }

            // For ["RULE_A","DB.SCHEMA.RULE_B"] this yields RULE_A and DB.SCHEMA.RULE_B. A comma
            // inside a quoted name would split it.
            string trimmed = raw.Trim().TrimStart('[').TrimEnd(']');
            foreach (string part in trimmed.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                // Quotes are stripped here, so this form is only for comparing and carrying names,
                // not for telling quoted names apart.
                string value = part.Trim().Trim('"', '\'');
                if (value.Length > 0)
                {
                    yield return value;
                }
            }
        }

        /// <summary>
        /// Splits a stored list value -- a bracketed array such as <c>["A","B"]</c>, or a bare list
        /// -- into individual names. Unlike <see cref="SplitList"/> it keeps any quotes, so a
        /// quoted stored name can be told apart from a bare one.
        /// </summary>
        private static List<string> SplitStoredNames(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                return new List<string>();
            }

            string value = raw.Trim();
            // Brackets are removed only as a pair. For ["A","B"] the result is "A" and "B" with
            // their quotes kept.
            if (value.StartsWith('[') && value.EndsWith(']'))
            {
                value = value[1..^1];
            }

            return value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
        }

        /// <summary>
        /// Creates the DCP egress rule when it is absent and points it at the source when it is
        /// not. The mode is never altered: a rule already carrying it is reused and one with
        /// another mode is refused before anything is merged.
        /// </summary>
        private async Task EnsureDcpNetworkRuleAsync(IDbExecutor executor, string ruleFqn, string endpoint)
        {
            // The endpoint is built from users' connection settings, so a quote in it must not be
            // able to terminate the value list early and smuggle in more statements.
            string valueList = $"'{DdlUtils.EscapeLiteral(endpoint)}'";

            var existing = await DescribeTunnelObjectAsync(executor, $"DESCRIBE NETWORK RULE {ruleFqn}");
            if (existing is null)
            {
                _logger.LogInformation("Creating DCP network rule {RuleFqn} for {Endpoint}", ruleFqn, endpoint);
                // IF NOT EXISTS lets a rule created concurrently after the DESCRIBE pass without
                // error. Its mode is then not checked on this run.
                await executor.ExecuteNonQueryAsync(
                    $"CREATE NETWORK RULE IF NOT EXISTS {ruleFqn} MODE = {DcpRuleMode} TYPE = HOST_PORT VALUE_LIST = ({valueList})");
                return;
            }

            string mode = ReadDescribeValue(existing, DescribeModeColumn);
            // A missing mode column is not treated as a mismatch; only a mode that is present and
            // different is refused.
            if (mode is not null && !mode.Equals(DcpRuleMode, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(
                    $"Network rule {ruleFqn} exists with MODE = {mode}, but the tunnel needs MODE = {DcpRuleMode}, " +
                    "which cannot be altered. Drop the rule, or provision the tunnel under another worker service name so the derived rule name differs.");
            }

            // ALTER ... SET replaces the whole list, so skip it when the rule already points here.
            var hosts = SplitList(ReadDescribeValue(existing, DescribeValueListColumn)).ToList();
            // An exact single-entry match is required. A list holding the endpoint plus anything
            // else is rewritten to the endpoint alone.
            if (hosts.Count == 1 && hosts[0].Equals(endpoint, StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogInformation("DCP network rule {RuleFqn} already matches; leaving it unchanged", ruleFqn);
                return;
            }

            _logger.LogInformation("Pointing DCP network rule {RuleFqn} at {Endpoint}", ruleFqn, endpoint);
            await executor.ExecuteNonQueryAsync($"ALTER NETWORK RULE {ruleFqn} SET VALUE_LIST = ({valueList})");
        }

        private async Task EnsureDcpEaiAsync(IDbExecutor executor, string eaiName, string ruleFqn)
        {
            var existing = await DescribeTunnelObjectAsync(executor, $"DESCRIBE EXTERNAL ACCESS INTEGRATION {eaiName}");
            if (existing is null)
            {
                _logger.LogInformation("Creating DCP external access integration {EaiName}", eaiName);
                await executor.ExecuteNonQueryAsync(
                    $"CREATE EXTERNAL ACCESS INTEGRATION IF NOT EXISTS {eaiName} {AllowedNetworkRulesProperty} = ({ruleFqn}) ENABLED = TRUE");
                return;
            }

            // An EAI referenced by a proxy cannot be dropped or replaced, so an existing one is
            // fixed up in place rather than rebuilt with OR REPLACE.
            bool enabled = string.Equals(ReadDescribeValue(existing, DescribeEnabledColumn), "true", StringComparison.OrdinalIgnoreCase);
            List<string> rules = SplitStoredNames(ReadDescribeValue(existing, AllowedNetworkRulesProperty));
            // A list holding this rule plus others is narrowed back to this rule alone.
            if (enabled && rules.Count == 1 && SameObjectName(rules[0], ruleFqn))
            {
                _logger.LogInformation("DCP external access integration {EaiName} already matches; leaving it unchanged", eaiName);
                return;
            }

            _logger.LogInformation("Altering DCP external access integration {EaiName}", eaiName);
            await executor.ExecuteNonQueryAsync(
                $"ALTER EXTERNAL ACCESS INTEGRATION {eaiName} SET {AllowedNetworkRulesProperty} = ({ruleFqn}) ENABLED = TRUE");
        }

        /// <summary>
        /// Folds the integration into a proxy that already exists using an ALTER that keeps the
        /// integrations it lists. Only a proxy absent entirely is ever created. When the current
        /// role cannot read an existing proxy, that is said plainly.
        /// </summary>
        private async Task EnsureProxyAsync(
            IDbExecutor executor,
            string proxyName,
            string eaiName,
            string ruleFqn,
            string metadataDatabase,
            string endpoint,
            CancellationToken cancellationToken)
        {
            // A null list means the proxy is absent, or invisible to the role. An empty list means
            // it exists but lists no integrations.
            List<string> integrations = await ReadProxyIntegrationsAsync(executor, proxyName);
            if (integrations is null)
            {
                // The create already lists this integration, so the membership check below
                // normally returns without taking the lock.
                await CreateProxyAsync(executor, proxyName, eaiName, cancellationToken);

                // Re-read the proxy: one the current role cannot see after the create is one it
                // has no USAGE on.
                integrations = await ReadProxyIntegrationsAsync(executor, proxyName) ??
                               throw ProxyWithoutUsage(proxyName, null);
                // Certificates are checked right after issuance only for a proxy this run created.
                // A reused one gets the warning-only check.
                await CheckCertificatesAsync(executor, proxyName, metadataDatabase, endpoint, cancellationToken);
            }
            else
            {
                _logger.LogInformation("Reusing data connectivity proxy {ProxyName}", proxyName);
                await WarnIfCertificatesNotReadyAsync(executor, proxyName, metadataDatabase, endpoint);
            }

            // This check runs without the lock to skip the lock in the common re-run case. The
            // decisive check is repeated under the lock.
            if (integrations.Any(name => SameObjectName(name, eaiName)))
            {
                return;
            }

            // The lock serialises rewrites of the same proxy's list across concurrent setups,
            // because SET replaces the whole list.
            string lockName = await AcquireProxyLockAsync(executor, proxyName, eaiName, ruleFqn, cancellationToken);
            try
            {
                // The list is read again under the lock, and a list that keeps changing after three
                // merges is an error rather than a reason to write blind.
                int attempt = 1;
                // The loop makes at most three writes. The fourth read throws if the integration
                // is still missing, for example when a concurrent writer keeps overwriting the
                // list.
                while (true)
                {
                    integrations = await ReadProxyIntegrationsAsync(executor, proxyName) ??
                                   throw ProxyWithoutUsage(proxyName, null);

                    // Success is confirmed by reading back, not by the ALTER returning.
                    if (integrations.Any(name => SameObjectName(name, eaiName)))
                    {
                        break;
                    }

                    if (attempt > ProxyIntegrationMergeAttempts)
                    {
                        throw new InvalidOperationException(
                            $"Integration {eaiName} could not be added to data connectivity proxy {proxyName}: its " +
                            $"integration list kept changing. Re-run setup once the other change finishes.");
                    }

                    // A stored name that cannot be written back is one the rewrite would detach
                    // from the proxy, so it stops the fold before any list is written.
                    var merged = new List<string>();
                    // IntegrationReference throws on any name it cannot reproduce, so the loop
                    // aborts before a list that would lose an entry is written.
                    merged.AddRange(integrations.Select(name => IntegrationReference(proxyName, name)));
                    merged.Add(eaiName);

                    _logger.LogInformation("Adding {EaiName} to data connectivity proxy {ProxyName}", eaiName, proxyName);
                    await executor.ExecuteNonQueryAsync(
                        $"ALTER DATA CONNECTIVITY PROXY {proxyName} SET {ExternalAccessIntegrationsProperty} = ({string.Join(", ", merged)})");

                    attempt++;
                }
            }
            finally
            {
                // The lock is released on success, on the attempts error and on cancellation
                // alike.
                await ReleaseProxyLockAsync(executor, lockName);
            }
        }

        /// <summary>How long a merge waits for the proxy lock.</summary>
        internal TimeSpan ProxyLockWait { get; init; }

        /// <summary>How often an unavailable lock is checked again.</summary>
        internal TimeSpan ProxyLockPollInterval { get; init; }

        /// <summary>
        /// The deterministic lock name for a proxy, always valid as an unquoted identifier: the
        /// normalised proxy name is truncated to fit the identifier budget and followed by a
        /// separator and a fixed-length SHA-256 digest, which keeps different proxy names from
        /// aliasing after truncation.
        /// </summary>
        internal static string ProxyLockName(string proxyName)
        {
            // Normalising first makes my_proxy and MY_PROXY share one lock, matching how the proxy
            // name itself is stored.
            string normalised = proxyName.ToUpperInvariant();
            string hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(normalised)))[..ProxyLockHashLength];
            // The budget is 255 − 14 (prefix) − 1 (separator) − 16 (digest) = 224 characters of
            // proxy name.
            int budget = MaxIdentifierLength - ProxyLockPrefix.Length - 1 - ProxyLockHashLength;
            // For proxy "p1" the name is SCAI_DCP_LOCK_P1_ followed by the first 16 hex digits of
            // SHA-256("P1"). Names sharing the first 224 characters still differ by their digest.
            return ProxyLockPrefix + normalised[..Math.Min(normalised.Length, budget)] + "_" + hash;
        }

        /// <summary>
        /// Takes the lock of a proxy by creating its lock integration: a disabled external access
        /// integration over the rule, whose creation fails while another setup holds it. Polls
        /// every ProxyLockPollInterval up to ProxyLockWait, then stops and names the DROP that
        /// frees a lock left behind. Returns the lock name to release.
        /// </summary>
        private async Task<string> AcquireProxyLockAsync(
            IDbExecutor executor,
            string proxyName,
            string eaiName,
            string ruleFqn,
            CancellationToken cancellationToken)
        {
            string lockName = ProxyLockName(proxyName);
            DateTime deadline = DateTime.UtcNow + ProxyLockWait;
            while (true)
            {
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    await executor.ExecuteNonQueryAsync(
                        $"CREATE EXTERNAL ACCESS INTEGRATION {lockName} ALLOWED_NETWORK_RULES = ({ruleFqn}) ENABLED = FALSE " +
                        $"COMMENT = '{DdlUtils.EscapeLiteral($"scai lock: adding {eaiName} to proxy {proxyName}")}'");
                    _logger.LogDebug("Took lock {LockName} for proxy {ProxyName}", lockName, proxyName);
                    return lockName;
                }
                catch (Exception e) when (ExceptionUtils.GetInnermostSnowflakeDbException(e)?.ErrorCode == ObjectExistsErrorCode)
                {
                    if (DateTime.UtcNow >= deadline)
                    {
                        DateTimeOffset? created = await ReadLockCreatedAsync(executor, lockName);
                        throw new InvalidOperationException(
                            $"Another setup holds lock {lockName} on data connectivity proxy {proxyName}" +
                            (created is null ? string.Empty : $" (taken at {created:u})") +
                            $"; waited {ProxyLockWait.TotalMinutes:0.#} minutes. If no setup is running, free it with: DROP INTEGRATION IF EXISTS {lockName}");
                    }

                    _logger.LogDebug("Lock {LockName} for proxy {ProxyName} is held; checking again", lockName, proxyName);
                    await Task.Delay(ProxyLockPollInterval, cancellationToken);
                }
            }
        }

        /// <summary>
        /// Snowflake's creation time of the lock integration, or null when it is absent or the
        /// value cannot be read.
        /// </summary>
        private static async Task<DateTimeOffset?> ReadLockCreatedAsync(IDbExecutor executor, string lockName)
        {
            // LIKE treats _ and % as wildcards, so several integrations may come back. The exact
            // case-insensitive name match below picks the lock.
            var rows = await executor.ExecuteQueryAsync(
                $"SHOW INTEGRATIONS LIKE '{DdlUtils.EscapeLiteral(lockName)}'") ?? new List<Dictionary<string, object>>();
            var matching = rows.FirstOrDefault(row =>
                string.Equals(Cell(row, "name"), lockName, StringComparison.OrdinalIgnoreCase));

            object created = matching?.FirstOrDefault(cell =>
                cell.Key.Equals("created_on", StringComparison.OrdinalIgnoreCase)).Value;
            return created switch
            {
                DateTimeOffset offset => offset,
                DateTime local => new DateTimeOffset(DateTime.SpecifyKind(local, DateTimeKind.Utc)),
                string text when DateTimeOffset.TryParse(text, out var parsed) => parsed,
                _ => null,
            };
        }

        /// <summary>
        /// Drops the lock. A failure is logged rather than thrown, so the outcome of the merge it
        /// guarded stands.
        /// </summary>
        private async Task ReleaseProxyLockAsync(IDbExecutor executor, string lockName)
        {
            try
            {
                // IF EXISTS lets a lock that is already gone pass as released.
                await executor.ExecuteNonQueryAsync($"DROP INTEGRATION IF EXISTS {lockName}");
            }
            catch (Exception e)
            {
                _logger.LogWarning(e, "Could not drop lock {LockName}; until its owner drops it, later setups stop and name the DROP", lockName);
            }
        }

        private async Task CreateProxyAsync(IDbExecutor executor, string proxyName, string eaiName, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Creating data connectivity proxy {ProxyName}", proxyName);

            // IF NOT EXISTS means a proxy created in between by someone else does not fail here.
            // The visibility re-read afterwards decides.
            try
            {
                await executor.ExecuteNonQueryAsync(
                    $"CREATE DATA CONNECTIVITY PROXY IF NOT EXISTS {proxyName} {ExternalAccessIntegrationsProperty} = ({eaiName}) ENABLED = TRUE");
            }
            catch (Exception e) when (HasSqlState(e, PrivilegeDeniedSqlState))
            {
                throw new InvalidOperationException(
                    $"Data connectivity proxy {proxyName} is not visible to the current role, and the role cannot create it. " +
                    "Either it does not exist, and creating it needs CREATE DATA CONNECTIVITY PROXY on the account, or it " +
                    "exists and the role needs USAGE on it. Ask an ACCOUNTADMIN to run " +
                    "GRANT CREATE DATA CONNECTIVITY PROXY ON ACCOUNT TO ROLE <role> or " +
                    $"GRANT USAGE ON DATA CONNECTIVITY PROXY {proxyName} TO ROLE <role>, then re-run with " +
                    $"--dcp {proxyName}.", e);
            }
            catch (Exception e) when (HasSqlState(e, DuplicateObjectSqlState))
            {
                throw ProxyWithoutUsage(proxyName, e);
            }

            // Creation alone leaves the proxy without certificates; they are issued on this
            // explicit per-account request.
            cancellationToken.ThrowIfCancellationRequested();
            _logger.LogInformation("Issuing per-account certificates for data connectivity proxies");
            await executor.ExecuteNonQueryAsync("SELECT SYSTEM$ISSUE_PER_ACCOUNT_CERTIFICATES()");
        }

        /// <summary>
        /// The refusal for an existing proxy the role cannot read, whether the evidence was an
        /// empty read or Snowflake's 42710 -- both need the same owner-side grant before setup can
        /// use it.
        /// </summary>
        private static InvalidOperationException ProxyWithoutUsage(string proxyName, Exception inner) =>
            new(
                $"Data connectivity proxy {proxyName} exists, but the current role has no USAGE on it, so setup can " +
                $"neither read nor create it. Ask its owner to run GRANT USAGE ON DATA CONNECTIVITY PROXY {proxyName} " +
                $"TO ROLE <migration role>, then re-run with --dcp {proxyName}.",
                inner);

        private static async Task<List<string>> ReadProxyIntegrationsAsync(IDbExecutor executor, string proxyName)
        {
            var rows = await DescribeTunnelObjectAsync(executor, $"DESCRIBE DATA CONNECTIVITY PROXY {proxyName}");
            // A present proxy with no integrations property gives an empty list, not null, so it
            // is treated as existing.
            return rows is null ? null : SplitStoredNames(ReadDescribeValue(rows, ExternalAccessIntegrationsProperty));
        }

        /// <summary>
        /// The DESCRIBE rows of a tunnel object, or null when it does not exist or reports no rows.
        /// </summary>
        private static async Task<List<Dictionary<string, object>>> DescribeTunnelObjectAsync(IDbExecutor executor, string sql)
        {
            try
            {
                var rows = await executor.ExecuteQueryAsync(sql) ?? new List<Dictionary<string, object>>();
                // An empty DESCRIBE is treated the same as object-not-found. Other errors,
                // including privilege failures, propagate.
                return rows.Count == 0 ? null : rows;
            }
            catch (Exception e) when (ExceptionUtils.GetInnermostSnowflakeDbException(e)?.ErrorCode == ObjectNotFoundErrorCode)
            {
                return null;
            }
        }

        /// <summary>
        /// How a listed integration is written back into the proxy's list: bare when it is an
        /// uppercase identifier, quoted when it is a single safe name, and refused otherwise.
        /// </summary>
        private static string IntegrationReference(string proxyName, string listed)
        {
            string[] parts = StoredNameParts(listed);
            // Only a single unquoted-free part is written back. A dotted or quote-bearing stored
            // name always refuses.
            if (parts is { Length: 1 } && parts[0] is { } name && !name.Contains('"'))
            {
                if (UppercaseIdentifier.IsMatch(name))
                {
                    // Written bare, an uppercase identifier resolves to the same object.
                    return name;
                }

                if (SafeObjectName.IsMatch(name) && !name.Contains('.'))
                {
                    // A mixed-case name such as MyEai must be quoted, or it would resolve to
                    // MYEAI.
                    return $"\"{name}\"";
                }
            }

            throw new InvalidOperationException(
                $"Data connectivity proxy {proxyName} lists integration '{listed}', which setup cannot write back " +
                "unchanged, so adding another integration could detach it. Add the integration to the proxy by hand.");
        }

        /// <summary>Whether Snowflake's own SQLSTATE, rather than message text, is what the refusal reports.</summary>
        private static bool HasSqlState(Exception ex, string sqlState) =>
            ExceptionUtils.GetInnermostSnowflakeDbException(ex)?.SqlState == sqlState;

        /// <summary>Whether a stored name denotes the same object as a name this setup generated.</summary>
        private static bool SameObjectName(string listed, string ours)
        {
            string[] parts = StoredNameParts(listed);
            // Our generated names are unquoted, so they resolve uppercased. A quoted stored part
            // is never assumed to match, even when its text is equal.
            return parts is not null
                && !parts.Any(part => part.Contains('"'))
                && parts.SequenceEqual(ours.ToUpperInvariant().Split('.'), StringComparer.Ordinal);
        }

        /// <summary>
        /// Splits a stored, possibly quoted, dotted name into its parts, unescaping doubled quotes
        /// inside quoted parts. Returns null for a malformed name.
        /// </summary>
        private static string[] StoredNameParts(string name)
        {
            // For "a"".x" the result is null because of the unterminated quote. For "A""B".C the
            // result is [A"B, C].
            var parts = new List<string>();
            int index = 0;
            while (true)
            {
                var part = new StringBuilder();
                if (index < name.Length && name[index] == '"')
                {
                    index++;
                    while (true)
                    {
                        if (index >= name.Length)
                        {
                            return null;
                        }

                        if (name[index] == '"')
                        {
                            // A doubled quote inside a quoted part is an escaped quote, not the
                            // end of the part.
                            if (index + 1 < name.Length && name[index + 1] == '"')
                            {
                                part.Append('"');
                                index += 2;
                                continue;
                            }

                            index++;
                            break;
                        }

                        part.Append(name[index]);
                        index++;
                    }
                }
                else
                {
                    while (index < name.Length && name[index] != '.')
                    {
                        // A quote in the middle of an unquoted part is malformed.
                        if (name[index] == '"')
                        {
                            return null;
                        }

                        part.Append(name[index]);
                        index++;
                    }
                }

                // An empty part, as in "A..B", a leading dot or an empty string, makes the whole
                // name malformed.
                if (part.Length == 0)
                {
                    return null;
                }

                parts.Add(part.ToString());
                if (index == name.Length)
                {
                    return parts.ToArray();
                }

                // After a closing quote only a dot or the end may follow; "A"x is malformed.
                if (name[index] != '.')
                {
                    return null;
                }

                index++;
            }
        }

        /// <summary>
        /// Reads a value from DESCRIBE rows, either as a column of that name or as the value of the
        /// property row of that name.
        /// </summary>
        private static string ReadDescribeValue(List<Dictionary<string, object>> rows, string name)
        {
            foreach (var row in rows)
            {
                // The first non-empty column of that name wins over a property row appearing
                // later.
                string value = Cell(row, name);
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }

                string property = Cell(row, DescribePropertyColumn);
                if (property is not null && property.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return Cell(row, DescribePropertyValueColumn);
                }
            }

            return null;
        }

        /// <summary>
        /// Reports the certificate state after issuance has been requested. A state other than
        /// SUCCESS is logged, and setup continues.
        /// </summary>
        private async Task CheckCertificatesAsync(
            IDbExecutor executor,
            string proxyName,
            string metadataDatabase,
            string endpoint,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            string status = await ReadCertificateStatusAsync(executor, proxyName, metadataDatabase, endpoint);
            // A null status, from no CERTIFICATES row, or "UNAVAILABLE" from a failed check, is
            // logged as not ready rather than failing.
            if (string.Equals(status, CertificateStatusSuccess, StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogInformation("Certificates for {ProxyName} are ready", proxyName);
                return;
            }

            _logger.LogInformation(
                "Certificates for {ProxyName} are {Status}. Setup continues; the agent confirms them once it connects.",
                proxyName, status ?? "none");
        }

        /// <summary>The advisory counterpart for a proxy that already existed: warn rather than fail.</summary>
        private async Task WarnIfCertificatesNotReadyAsync(
            IDbExecutor executor,
            string proxyName,
            string metadataDatabase,
            string endpoint)
        {
            string status;
            try
            {
                status = await ReadCertificateStatusAsync(executor, proxyName, metadataDatabase, endpoint);
            }
            catch (Exception e)
            {
                // Every failure, including the refusal raised for a missing USAGE, is swallowed
                // for a reused proxy; only a debug line records it.
                _logger.LogDebug(e, "Could not read the certificate status of {ProxyName}", proxyName);
                return;
            }

            if (!string.Equals(status, CertificateStatusSuccess, StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogWarning(
                    "Certificates for {ProxyName} are not confirmed (status {Status}). If issuance never ran, its owner runs " +
                    "SELECT SYSTEM$ISSUE_PER_ACCOUNT_CERTIFICATES() once", proxyName, status ?? "none");
            }
        }

        /// <summary>The CERTIFICATES stage's verdict, or null when the stage reports no row.</summary>
        private async Task<string> ReadCertificateStatusAsync(
            IDbExecutor executor,
            string proxyName,
            string metadataDatabase,
            string endpoint)
        {
            // The proxy name and endpoint are escaped inside BuildRouteCheckCall; the metadata
            // database is interpolated as an identifier.
            string sql = $"SELECT STATUS FROM TABLE({BuildRouteCheckCall(metadataDatabase, proxyName, endpoint)}) " +
                         $"WHERE STAGE = '{CertificatesRouteCheckStage}'";

            try
            {
                var rows = await executor.ExecuteQueryAsync(sql) ?? new List<Dictionary<string, object>>();
                // Only the first row's status is read, even if several CERTIFICATES rows come
                // back.
                return rows.Count == 0 ? null : Cell(rows[0], "STATUS");
            }
            catch (Exception e) when (HasSqlState(e, PrivilegeDeniedSqlState))
            {
                // A role the proxy was never shared with is refused here rather than turned into a
                // result that reads like a tunnel that is not up yet.
                throw new InvalidOperationException(
                    $"The route check for data connectivity proxy {proxyName} was refused, so certificate readiness " +
                    $"cannot be confirmed. Re-run with a role that holds USAGE on {proxyName}.", e);
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                // A readiness diagnostic must never block the link; only a cancellation escapes.
                _logger.LogWarning(e, "Route check for {ProxyName} failed; treating certificates as not ready", proxyName);
                // This sentinel is never SUCCESS, so callers report the certificates as not ready.
                return "UNAVAILABLE";
            }
        }

        private readonly record struct DcpNames(string RuleFqn, string EaiName, string ProxyName);

        private readonly record struct CloudDirectSecrets(string S3, string S3Session, string Gcs)
        {
            /// <summary>The secrets that are set, in the order an integration lists them.</summary>
            public IEnumerable<string> AuthSecrets()
            {
                // The order S3, session, GCS is fixed, so a rebuilt integration lists its secrets
                // the same way on every run.
                if (S3 is not null)
                {
                    yield return S3;
                }

                if (S3Session is not null)
                {
                    yield return S3Session;
                }

                if (Gcs is not null)
                {
                    yield return Gcs;
                }
            }
        }
    }
}
