/*
 * Stores a Teradata connection string after the external driver loader has validated and
 * normalized it. Build returns that stored string. Whitespace-only input fails before the loader
 * is called.
 */
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

namespace Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

public class TeradataConnectionStringBuilder : IConnectionStringBuilder
{
    private readonly string _connectionString;

    public TeradataConnectionStringBuilder(
        string connectionString,
        IExternalDriverLoader driverLoader)
    {
        // Null input throws ArgumentNullException, while empty or whitespace input throws
        // ArgumentException.
        ArgumentException.ThrowIfNullOrWhiteSpace(connectionString);

        try
        {
            _connectionString = driverLoader.ValidateAndNormalizeConnectionString(connectionString);
        }
        catch (ArgumentException)
        {
            // Argument errors raised by the loader pass through unchanged with their stack. Any
            // other exception type is wrapped below as an invalid-string ArgumentException.
            throw;
        }
        catch (Exception e)
        {
            throw new ArgumentException("The provided Teradata connection string is invalid", e);
        }
    }

    public string Build()
    {
        return _connectionString;
    }
}
