/*
 * Validates a Redshift connection string by parsing it with the Npgsql builder and keeps the
 * builder's rewritten form for Build, adding no defaults.
 */
using Npgsql;

namespace Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

public class RedshiftConnectionStringBuilder : IConnectionStringBuilder
{
    private readonly string _connectionString;

    public RedshiftConnectionStringBuilder(string connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new ArgumentException("Connection string cannot be null or empty.", nameof(connectionString));
        }

        try
        {
            // Any parse failure here becomes an ArgumentException carrying the original error.
            var builder = new NpgsqlConnectionStringBuilder(connectionString);
            _connectionString = builder.ConnectionString;
        }
        catch (Exception e)
        {
            throw new ArgumentException("The provided Redshift connection string is invalid", e);
        }
    }

    public string Build() => _connectionString;
}
