using Microsoft.Data.SqlClient;

namespace Snowflake.DataMigrator.Core.Infrastructure.Extensions;

/// <summary>
/// Provides extension methods for <see cref="SqlException"/> to help manage and interpret SQL Server transient errors.
/// Consolidates connection-level and query-level transient error numbers into a single HashSet for fast lookups.
/// </summary>
public static class SqlExceptionExtensions
{
    /// <summary>
    /// Default set of transient SQL error numbers used to decide whether a failed call is retryable.
    /// </summary>
    private static readonly HashSet<int> _defaultTransientErrors = new()
    {
                // Deadlocks
                1204, 1205, 1222,
                // Always-on availability group failovers
                49918, 49919, 49920,
                // Login failures during failover
                4060, 4221,
                // Azure connection throttling
                40143, 40613,
                // Azure service-busy failures
                40501, 40540,
                // Azure database unavailable / unreachable during failover
                40197, 42108, 42109,
                // Azure resource quota limits
                10929, 10928, 10060,
                // Local SQL Server transport timeouts
                997, 233,
    };

    /// <summary>Returns <see langword="true"/> if the exception contains a recognised transient SQL error number.</summary>
    public static bool IsTransient(this SqlException ex) =>
        ex.Errors
          .Cast<SqlError>()
          .Any(error => _defaultTransientErrors.Contains(error.Number));
}
