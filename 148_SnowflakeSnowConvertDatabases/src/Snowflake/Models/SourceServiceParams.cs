/*
 * Holds the connection settings and secret names for a source database as an immutable positional
 * record. Only host, port, database, secret name and data source type are required, and every
 * other parameter defaults to false or null. The constants give fixed names, endpoints and mount
 * paths.
 */
#nullable enable
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

public record SourceServiceParams(
    string Host,
    int Port,
    string Database,
    string SecretFqn,
    string DataSourceType,
    bool Encrypt = false,
    bool TrustServerCertificate = false,
    string? Authentication = null,
    string? PoolType = null,
    string? AuthMode = null,
    IReadOnlyDictionary<string, string>? ExtractionEnvironment = null,
    IReadOnlyDictionary<string, string>? CloudDirectSecretFqns = null,
    string? KerberosPrincipal = null,
    string? KerberosKeytabSecretFqn = null,
    string? KerberosKrb5SecretFqn = null,
    string? S3SecretFqn = null,
    string? S3SessionSecretFqn = null,
    string? GcsSecretFqn = null,
    string? PriorServiceSpec = null,
    string? DriverStage = null,
    string? EncryptMode = null,
    string? MinTlsVersion = null,
    string? ProjectId = null,
    string? Location = null)
{
    /// <summary>
    /// BigQuery uses a fixed endpoint on port 443, and these are the environment variable names for
    /// its base64 credentials, project id and location.
    /// </summary>
    public const string BigQueryEngineName = "bigquery";
    public const string BigQueryEndpointHost = "bigquery.googleapis.com";
    public const int BigQueryEndpointPort = 443;
    public const string BigQueryCredentialsEnv = "BIGQUERY_CREDENTIALS_JSON_BASE64";
    public const string DataSourceProjectIdEnv = "DATA_SOURCE_PROJECT_ID";
    public const string DataSourceLocationEnv = "DATA_SOURCE_LOCATION";

    /// <summary>
    /// The mount path and volume name for driver packages are a pair.
    /// </summary>
    public const string DriverPackagesMountPath = "/opt/drivers";
    public const string DriverPackagesVolumeName = "drivers";

    public const string TeradataLdapAuthentication = "LDAP";

    public const string AzureSynapseAzureAdMode = "azure_ad";
    public const string WindowsAuthMode = "windows_auth";

    /// <summary>
    /// Fixed mount directories for the Kerberos keytab and krb5 files.
    /// </summary>
    public const string KerberosKeytabMountPath = "/mnt/keytab";
    public const string KerberosKrb5MountPath = "/mnt/krb5";
}
