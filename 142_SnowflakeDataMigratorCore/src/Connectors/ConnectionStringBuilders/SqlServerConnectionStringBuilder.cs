/*
 * Checks a SQL Server connection string by parsing it with SqlConnectionStringBuilder, then stores
 * the builder's regenerated form for Build to return unchanged. The regenerated string comes from
 * the parsed keywords, so its spelling and order can differ from the input.
 */
using System.Data.Common;
using Microsoft.Data.SqlClient;

namespace Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

public class SqlServerConnectionStringBuilder : IConnectionStringBuilder
{
    private readonly string _connectionString;

    public SqlServerConnectionStringBuilder(string connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new ArgumentException("Connection string cannot be null or empty.", nameof(connectionString));
        }

        try
        {
            // Any parsing failure, such as an unknown keyword or a bad value, is rethrown below as
            // ArgumentException, with the original exception as the inner exception.
            SqlConnectionStringBuilder builder = new(connectionString);
            _connectionString = builder.ConnectionString;
        }
        catch (Exception e)
        {
            throw new ArgumentException("The provided SQL Server connection string is invalid", e);
        }
    }

    public string Build()
    {
        return _connectionString;
    }
}
