using System.Data.Common;

namespace Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

/// <summary>
/// An ADO.NET provider loaded at run time from a driver file the user supplies.
/// </summary>
public interface IExternalDriverLoader
{
    /// <summary>
    /// Creates a closed connection of the loaded provider with the given connection string.
    /// </summary>
    DbConnection CreateConnection(string connectionString);

    /// <summary>
    /// Parses the connection string with the provider's own builder and returns its canonical form.
    /// </summary>
    string ValidateAndNormalizeConnectionString(string connectionString);

    /// <summary>
    /// Converts a provider-specific column value into a plain .NET value.
    /// </summary>
    object? ProcessColumnValue(object value);
}
