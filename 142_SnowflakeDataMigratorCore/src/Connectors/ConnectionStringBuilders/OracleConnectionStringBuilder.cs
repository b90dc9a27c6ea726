/*
 * Checks and normalizes an Oracle connection string once, at construction, through the
 * Teradata-independent external driver loader, and keeps the result so that Build returns it
 * unchanged.
 */
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

namespace Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

public class OracleConnectionStringBuilder : IConnectionStringBuilder
{
    private readonly string _connectionString;

    public OracleConnectionStringBuilder(string connectionString, IExternalDriverLoader driverLoader)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(connectionString);

        try
        {
            _connectionString = driverLoader.ValidateAndNormalizeConnectionString(connectionString);
        }
        catch (ArgumentException)
        {
            // Argument errors from the loader pass through as they are, and other failures are
            // wrapped, so callers see only ArgumentException for bad input.
            throw;
        }
        catch (Exception e)
        {
            throw new ArgumentException("The provided Oracle connection string is invalid", e);
        }
    }

    public string Build() => _connectionString;
}
