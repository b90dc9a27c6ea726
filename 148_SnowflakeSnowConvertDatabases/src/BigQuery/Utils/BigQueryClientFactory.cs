using Google.Apis.Auth.OAuth2;
using Google.Cloud.BigQuery.V2;

namespace Snowflake.SnowConvert.Databases.BigQuery.Utils;

/// <summary>
/// Factory for creating BigQuery client instances.
/// </summary>
public static class BigQueryClientFactory
{
    /// <summary>
    /// The two auth values here are the only ones Create accepts; any other Auth value from the
    /// connection string throws NotSupportedException.
    /// </summary>
    public const string ServiceAccountAuth = "service-account";
    public const string AdcAuth = "adc";

    /// <summary>
    /// Creates a BigQuery client from a connection string.
    /// </summary>
    /// <param name="connectionString">The connection string in BigQuery format.</param>
    /// <returns>A configured <see cref="BigQueryClient"/> instance.</returns>
    public static BigQueryClient Create(string connectionString)
    {
        var info = BigQueryConnectionInfo.Parse(connectionString);
        return Create(info);
    }

    /// <summary>
    /// Creates a BigQuery client from connection info.
    /// </summary>
    /// <param name="info">The parsed connection info.</param>
    /// <returns>A configured <see cref="BigQueryClient"/> instance.</returns>
    public static BigQueryClient Create(BigQueryConnectionInfo info)
    {
        // The auth string is matched exactly and case-sensitively, so "ADC" or "Service-Account"
        // are rejected even though the connection string keys themselves are case-insensitive.
        GoogleCredential credential = info.AuthMethod switch
        {
            ServiceAccountAuth => CreateServiceAccountCredential(info),
            AdcAuth => GoogleCredential.GetApplicationDefault(),
            _ => throw new NotSupportedException($"Unsupported BigQuery auth method: {info.AuthMethod}")
        };

        return BigQueryClient.Create(info.Project, credential);
    }

    private static GoogleCredential CreateServiceAccountCredential(BigQueryConnectionInfo info)
    {
        // Checked up front so a missing path or missing file fails with a clear message before any
        // credential loading is attempted.
        if (string.IsNullOrWhiteSpace(info.CredentialsFile))
        {
            throw new InvalidOperationException("BigQuery service-account authentication requires a credentials file path.");
        }

        if (!File.Exists(info.CredentialsFile))
        {
            throw new FileNotFoundException($"BigQuery credentials file not found: {info.CredentialsFile}", info.CredentialsFile);
        }

        return GoogleCredential.FromFile(info.CredentialsFile);
    }
}
