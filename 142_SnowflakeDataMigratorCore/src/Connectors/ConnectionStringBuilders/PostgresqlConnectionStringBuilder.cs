/*
 * Parses a PostgreSQL connection string with Npgsql, fills in defaults for settings the caller
 * left out, and stores the rewritten string for Build. Parsing must succeed before defaults are
 * applied, and defaults are decided from the raw input rather than from the parsed builder.
 */
using Npgsql;

namespace Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

public class PostgresqlConnectionStringBuilder : IConnectionStringBuilder
{
    private const int DefaultPort = 5432;
    private const int DefaultTimeoutSeconds = 30;

    private readonly string _connectionString;

    public PostgresqlConnectionStringBuilder(string connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new ArgumentException("Connection string cannot be null or empty.", nameof(connectionString));
        }

        NpgsqlConnectionStringBuilder builder;
        try
        {
            builder = new NpgsqlConnectionStringBuilder(connectionString);
        }
        catch (Exception e)
        {
            throw new ArgumentException("The provided PostgreSQL connection string is invalid", e);
        }

        // For example, "Host=h;Username=u" comes out with Port 5432, SslMode Require, Pooling
        // false and Timeout 30, while "Host=h;Port=6000" keeps port 6000.
        ApplyDefaults(builder, connectionString);
        _connectionString = builder.ConnectionString;
    }

    public string Build() => _connectionString;

    private static void ApplyDefaults(NpgsqlConnectionStringBuilder builder, string rawInput)
    {
        // Detection reads the caller's raw text, so only keys the caller actually supplied
        // keep their values.
        if (!InputContainsKey(rawInput, "Port"))
        {
            builder.Port = DefaultPort;
        }

        if (!InputContainsKey(rawInput, "SslMode")
            && !InputContainsKey(rawInput, "Ssl Mode"))
        {
            builder.SslMode = SslMode.Require;
        }

        if (!InputContainsKey(rawInput, "Pooling"))
        {
            builder.Pooling = false;
        }

        if (!InputContainsKey(rawInput, "Timeout"))
        {
            builder.Timeout = DefaultTimeoutSeconds;
        }
    }

    /// <summary>
    /// Matches the key only at the start of the text or right after a semicolon, allowing spaces
    /// before the equals sign and ignoring case, so "; port = 1" counts for "Port" but "Command
    /// Timeout=5" does not count for "Timeout".
    /// </summary>
    private static bool InputContainsKey(string connectionString, string key)
        => System.Text.RegularExpressions.Regex.IsMatch(
            connectionString,
            @"(?:^|;)\s*" + System.Text.RegularExpressions.Regex.Escape(key) + @"\s*=",
            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
}
