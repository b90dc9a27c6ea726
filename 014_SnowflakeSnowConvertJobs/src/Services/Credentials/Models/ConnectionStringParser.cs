using System.Data.Common;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Helper class to parse connection strings into credential objects
/// </summary>
public static class ConnectionStringParser
{
    /// <summary>
    /// Parses a SQL Server connection string into a StandardSqlServerCredentials or WindowsSqlServerCredentials
    /// </summary>
    public static BaseSqlServerCredentials ParseSqlServerConnectionString(string? connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
            throw new ArgumentException("Connection string cannot be null or empty.", nameof(connectionString));

        var builder = new DbConnectionStringBuilder
        {
            ConnectionString = connectionString
        };

        // Extract server and port from Server or Data Source
        var server = GetRequiredValue(builder, "Server", "Data Source");
        // Keys are checked in order, and the first alias that is present wins even if the second
        // one is also given.
        var database = GetRequiredValue(builder, "Database", "Initial Catalog");

        // Check if it's Windows Authentication
        var integratedSecurityValue = GetValue(builder, "Integrated Security", "Trusted_Connection")?.Trim();
        var integratedSecurity = integratedSecurityValue != null &&
                                 !integratedSecurityValue.Equals("false", StringComparison.OrdinalIgnoreCase) &&
                                 !integratedSecurityValue.Equals("no", StringComparison.OrdinalIgnoreCase);
        // This value is optional, because integrated security can proceed without it.
        var username = GetValue(builder, "User ID", "UID");

        // Extract port from server if it contains one (e.g., "server,1433")
        string? port = null;
        // Splits "server,1433" into server and port. Text after a second comma is dropped, and a
        // blank port such as "server," leaves port null.
        if (server.Contains(','))
        {
            var parts = server.Split(',');
            server = parts[0];
            if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
                port = parts[1].Trim();
        }

        // Integrated security is selected when the key is present and its value is not "false"
        // or "no", so "Integrated Security=false" selects SQL Server credentials.
        if (integratedSecurity)
        {
            // For Windows Auth, use the current user as the credential name if Username isn't provided
            var credentialUsername = username ?? Environment.UserName;

            return new WindowsSqlServerCredentials
            {
                ServerUrl = server,
                Database = database,
                Username = credentialUsername,
                Port = port,
                TrustServerCertificate = GetBoolValue(builder, "TrustServerCertificate"),
                Encrypt = GetBoolValue(builder, "Encrypt")
            };
        }
        else
        {
            // SQL Server Authentication
            return new StandardSqlServerCredentials
            {
                ServerUrl = server,
                Database = database,
                Username = username ?? throw new ArgumentException("User ID is required for SQL Server authentication."),
                Password = GetRequiredValue(builder, "Password", "PWD"),
                Port = port,
                TrustServerCertificate = GetBoolValue(builder, "TrustServerCertificate"),
                Encrypt = GetBoolValue(builder, "Encrypt")
            };
        }
    }

    /// <summary>
    /// Parses a Redshift connection string into a RedshiftStandardCredentials.
    /// Only Standard authentication (Host, Port, Database, Username, Password) is supported.
    /// IAM authentication methods (Provisioned Cluster and Serverless) are NOT currently supported.
    /// </summary>
    public static BaseRedshiftCredentials ParseRedshiftConnectionString(string? connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
            throw new ArgumentException("Connection string cannot be null or empty.", nameof(connectionString));

        var builder = new DbConnectionStringBuilder
        {
            ConnectionString = connectionString
        };

        // Check if this is an IAM authentication connection string (not supported)
        if (builder.ContainsKey("ClusterId") || builder.ContainsKey("Workgroup") || 
            builder.ContainsKey("AccessKeyId") || builder.ContainsKey("SecretAccessKey"))
        {
            throw new NotSupportedException("IAM authentication methods (Provisioned Cluster and Serverless) are not currently supported. Only Standard authentication (Host, Port, Database, Username, Password) is supported.");
        }

        var host = GetRequiredValue(builder, "Host", "Server");
        var port = GetRequiredValue(builder, "Port", "PortNumber");
        var database = GetRequiredValue(builder, "Database", "Initial Catalog");
        var username = GetRequiredValue(builder, "Username", "User ID");
        var password = GetRequiredValue(builder, "Password", "PWD");

        return new RedshiftStandardCredentials
        {
            Host = host,
            Port = port,
            Database = database,
            Username = username,
            Password = password
        };
    }

    private static string GetRequiredValue(DbConnectionStringBuilder builder, string key1, string key2)
    {
        return GetValue(builder, key1, key2) ??
               throw new ArgumentException($"Connection string must contain '{key1}' or '{key2}'");
    }

    private static string? GetValue(DbConnectionStringBuilder builder, string key1, string key2)
    {
        // A key is matched only when it is present, so an empty value is returned as an empty
        // string rather than null.
        if (builder.TryGetValue(key1, out var value) || builder.TryGetValue(key2, out value))
            return value.ToString();
        return null;
    }

    private static bool? GetBoolValue(DbConnectionStringBuilder builder, string key)
    {
        // A value that is not "true" or "false", such as "yes", is treated as unset and returns
        // null.
        if (builder.TryGetValue(key, out var value) && bool.TryParse(value.ToString(), out var boolValue))
            return boolValue;
        return null;
    }
}
