/*
 * Pre-migration check that asks SQL Server in one query whether the current login holds several
 * read and metadata permissions. It turns the single result row into named entries and fails with
 * the names of any that are missing. Errors from the query or the conversions are caught and
 * reported as a generic failure.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;

namespace Snowflake.DataMigrator.Core.PreMigration.SqlServer;

public class SqlServerPermissionsValidator : PreMigrationHandler
{
    private readonly IDbExecutor _dbExecutor;
    private readonly ILogger<SqlServerPermissionsValidator> _logger;
    public SqlServerPermissionsValidator([FromKeyedServices("sqlserver")] IDbExecutor dbExecutor, ILogger<SqlServerPermissionsValidator> logger) : base("SQL Server Permission Validation")
    {
        _dbExecutor = dbExecutor;
        _logger = logger;
    }

    public override async Task RunAsync()
    {
        try
        {
            var permissions = await GetReadPermissionsAsync();
            // True when at least one permission is missing, which sends control into the failure
            // branch. For example, if only View Database State comes back 0, the message reads
            // "Missing SQL Server permissions: View Database State".
            var allPermissionsGranted = permissions.Any(p => !p.HasPermission);
            if (allPermissionsGranted)
            {
                var missingPermissions = permissions
                    .Where(p => !p.HasPermission)
                    .Select(p => p.Name);

                // Missing names are joined with commas; for example, two missing give "Missing SQL
                // Server permissions: Database Read, sys.tables Read".
                var messageBuilder = "Missing SQL Server permissions: " +
                                     string.Join(", ", missingPermissions);
                _logger.LogWarning(messageBuilder);
                UpdateStatus(PreMigrationHandlerStatus.Failed, messageBuilder);
                return;
            }
            
            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (Exception e)
        {
            var error = "An exception occurred verifying the SQL Server permissions";
            _logger.LogError(e, error);
            UpdateStatus(PreMigrationHandlerStatus.Failed, error + ". Check the logs for more details.");
        }
    }

    /// <summary>
    /// Builds the named entries from the query result: four entries in a fixed order, or none when
    /// the query returns no rows. With no entries RunAsync finds nothing missing and reports
    /// Successful.
    /// </summary>
    private async Task<List<SqlServerPermissionsDto>> GetReadPermissionsAsync()
    {
        // Each column is a HAS_PERMS_BY_NAME check scoped to the current database or to a named
        // system object; the values are converted to booleans below.
        const string getPermissionsQuery = """
                                           SELECT
                                           	HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'SELECT') AS CAN_READ_DATABASE,
                                           	HAS_PERMS_BY_NAME('INFORMATION_SCHEMA.COLUMNS', 'OBJECT', 'SELECT') AS CAN_READ_INFORMATION_SCHEMA,
                                           	HAS_PERMS_BY_NAME('sys.tables', 'OBJECT', 'SELECT') AS CAN_READ_SYS_TABLES,
                                           	HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'VIEW DATABASE STATE') AS CAN_VIEW_DATABASE_STATE,
                                           	HAS_PERMS_BY_NAME('sys.databases', 'OBJECT', 'SELECT') AS CAN_READ_SYS_DATABASES;
                                           """;
        
        var permissions =
            await _dbExecutor.ExecuteQueryAsync(getPermissionsQuery);
        if (!permissions.Any())
        {
            return [];
        }
        
        // Only the first row is read, since the query produces a single row.
        var row = permissions.First();
        return
        [
            new SqlServerPermissionsDto
            {
                Name = "Database Read",
                HasPermission = Convert.ToBoolean(row["CAN_READ_DATABASE"])
            },
            new SqlServerPermissionsDto
            {
                Name = "INFORMATION_SCHEMA Read",
                HasPermission = Convert.ToBoolean(row["CAN_READ_INFORMATION_SCHEMA"])
            },
            new SqlServerPermissionsDto
            {
                Name = "sys.tables Read",
                HasPermission = Convert.ToBoolean(row["CAN_READ_SYS_TABLES"])
            },
            new SqlServerPermissionsDto
            {
                Name = "View Database State",
                HasPermission = Convert.ToBoolean(row["CAN_VIEW_DATABASE_STATE"])
            }
        ];
    }
}
