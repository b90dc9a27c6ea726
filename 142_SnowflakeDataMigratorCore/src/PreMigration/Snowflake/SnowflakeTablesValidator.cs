/*
 * Checks that every target table named in migration settings already exists in Snowflake. It
 * normalizes each target schema and table name, looks all pairs up in one query against
 * INFORMATION_SCHEMA.TABLES, and normalizes the returned names too. Pairs that did not come back
 * are reported in a Failed status. Any exception also ends in Failed, with the log file path in
 * the message.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;

namespace Snowflake.DataMigrator.Core.PreMigration.Snowflake;

public class SnowflakeTablesValidator: PreMigrationHandler
{
    private readonly IDbExecutor _dbExecutor;
    private readonly IConnectionStringBuilder _connectionStringBuilder;
    private readonly MigrationSettings _migrationSettings;
    private readonly ILogger<SnowflakeTablesValidator> _logger;
    private readonly IMigrationConfigurationProvider _configurationProvider;

    public SnowflakeTablesValidator(
        MigrationSettings settings,
        [FromKeyedServices("snowflake")] IDbExecutor dbExecutor,
        [FromKeyedServices("snowflake")] IConnectionStringBuilder connectionStringBuilder,
        ILogger<SnowflakeTablesValidator> logger,
        IMigrationConfigurationProvider configurationProvider
    ) : base("Snowflake Target Tables Validator")
    {
        _dbExecutor = dbExecutor;
        _connectionStringBuilder = connectionStringBuilder;
        _migrationSettings = settings;
        _logger = logger;
        _configurationProvider = configurationProvider;
    }

    public override async Task RunAsync()
    {
        try
        {
            var missingTables = await GetMissingTables();

            if (missingTables.Count > 0)
            {
                // Each pair is quoted and comma-separated, e.g. "SALES.ORDERS", "SALES.ITEMS".
                var missingTablesList = string.Join(", ", missingTables.Select(t => $"\"{t.Schema}.{t.Table}\""));
                string message = $"The following target tables are missing in Snowflake: {missingTablesList}";
                _logger.LogWarning(message);
                UpdateStatus(PreMigrationHandlerStatus.Failed, message);
                return;
            }

            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (Exception e)
        {
            string errorMessage = "An exception occurred while verifying the Snowflake target tables";
            _logger.LogError(e, errorMessage);
            UpdateStatus(
                PreMigrationHandlerStatus.Failed,
                $"{errorMessage}. Check the logs at \"{_configurationProvider.GetLoggerPath()}\" for more details.");
        }
    }

    private async Task<List<(string Schema, string Table)>> GetMissingTables()
    {
        // The HashSet drops duplicates, so two settings entries with the same target are queried
        // and reported once.
        var schemaTablePairs = _migrationSettings.Tables
            .Select(t => (
                Schema: SnowflakeIdentifierHelper.NormalizeIdentifier(t.TargetSchema!),
                Table: SnowflakeIdentifierHelper.NormalizeIdentifier(t.TargetName!)))
            .ToHashSet();

        // With no tables configured no query is sent and the check passes.
        if (!schemaTablePairs.Any())
            return new List<(string Schema, string Table)>();

        var existingTables = await GetExistingTablesFromSnowflake(schemaTablePairs);
        // Except relies on tuple equality of strings, so query results must normalize to exactly
        // the same text as the settings side, or an existing table is reported missing.
        return schemaTablePairs.Except(existingTables).ToList();
    }

    private async Task<List<(string Schema, string Table)>> GetExistingTablesFromSnowflake(HashSet<(string Schema, string Table)> schemaTablePairs)
    {
        // Builds a list of (schema, table) string literals with surrounding quotes trimmed and
        // single quotes doubled, matched as row values in the IN clause.
        var filterList = string.Join(", ", schemaTablePairs.Select(t => $"('{SnowflakeIdentifierHelper.TrimSurroundingQuotes(t.Schema)?.Replace("'", "''")}', '{SnowflakeIdentifierHelper.TrimSurroundingQuotes(t.Table)?.Replace("'", "''")}')"));
        string? database = (_connectionStringBuilder as SnowflakeConnectionStringBuilder)?.Database;
        // Without a Snowflake builder or database, the unqualified INFORMATION_SCHEMA resolves
        // against the session's current database.
        string informationSchema = database != null 
            ? $"{database}.INFORMATION_SCHEMA.TABLES" 
            : "INFORMATION_SCHEMA.TABLES"; 
        string sanitizedExistingTablesQuery =
            $"""
             SELECT TABLE_SCHEMA, TABLE_NAME
             FROM {informationSchema}
             WHERE (TABLE_SCHEMA, TABLE_NAME) IN ({filterList});
             """;

        var existingTables = await _dbExecutor.ExecuteQueryAsync(sanitizedExistingTablesQuery);

        return existingTables
            .Select(row => (
                SnowflakeIdentifierHelper.NormalizeIdentifierFromQueryResult(row["TABLE_SCHEMA"]?.ToString()),
                SnowflakeIdentifierHelper.NormalizeIdentifierFromQueryResult(row["TABLE_NAME"]?.ToString())))
            .ToList();
    }
}
