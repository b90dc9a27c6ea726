/*
 * Decides whether an SSIS connection manager statically names SQL Server. A connection string
 * containing "@[" disqualifies it at once. An ADO.NET creation name that mentions either SqlClient
 * namespace qualifies it. Otherwise the connection string's Provider value must start with one of
 * three SQL Server OLE DB prefixes.
 */
using System.Data.Common;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Determines whether an SSIS connection manager statically identifies SQL Server as its source.
/// </summary>
public static class SqlServerIngestionSourceDetector
{
  public static bool IsStaticSqlServerSource(string? creationName, string? connectionString)
  {
    // The "@[" check runs first, so even a SqlClient connection is refused when its connection
    // string contains it.
    if (ContainsExpression(connectionString))
    {
      return false;
    }

    if (IsAdoNetSqlClient(creationName))
    {
      return true;
    }

    return IsSqlServerOleDbProvider(ReadProvider(connectionString));
  }

  private static bool ContainsExpression(string? value) =>
    value is not null && value.Contains("@[", StringComparison.Ordinal);

  private static bool IsAdoNetSqlClient(string? creationName)
  {
    if (string.IsNullOrWhiteSpace(creationName))
    {
      return false;
    }

    return creationName.Contains("System.Data.SqlClient", StringComparison.OrdinalIgnoreCase)
      || creationName.Contains("Microsoft.Data.SqlClient", StringComparison.OrdinalIgnoreCase);
  }

  private static bool IsSqlServerOleDbProvider(string? provider)
  {
    if (string.IsNullOrWhiteSpace(provider))
    {
      return false;
    }

    // Prefix matching accepts versioned provider names, e.g. "SQLNCLI11" or "MSOLEDBSQL19".
    return provider.StartsWith("MSOLEDBSQL", StringComparison.OrdinalIgnoreCase)
      || provider.StartsWith("SQLOLEDB", StringComparison.OrdinalIgnoreCase)
      || provider.StartsWith("SQLNCLI", StringComparison.OrdinalIgnoreCase);
  }

  private static string? ReadProvider(string? connectionString)
  {
    if (string.IsNullOrWhiteSpace(connectionString))
    {
      return null;
    }

    try
    {
      // DbConnectionStringBuilder looks up keys without regard to case, and a malformed string
      // throws ArgumentException, which is turned into null and therefore no SQL Server match.
      var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
      return builder.TryGetValue("Provider", out var provider) ? provider?.ToString() : null;
    }
    catch (ArgumentException)
    {
      return null;
    }
  }
}
