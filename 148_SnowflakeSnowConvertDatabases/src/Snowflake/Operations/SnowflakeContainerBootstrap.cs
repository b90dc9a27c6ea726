/*
 * Creates a Snowflake database or schema only when a SHOW query does not already list it, and
 * reports the outcome as a MaybeError instead of throwing on database errors. Each public method
 * runs the SHOW check through the executor and matches the returned rows against the exact name
 * with ContainsName. When there is no match, it passes a CREATE ... IF NOT EXISTS statement to
 * RunCreateAsync, which runs it and interprets the scalar result. No state is kept between calls.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public static class SnowflakeContainerBootstrap
{
    public static async Task<MaybeError<string>> CreateDatabaseIfMissingAsync(
        IDbExecutor executor,
        string databaseName,
        ILogger logger)
    {
        // The name sits inside a quoted LIKE pattern, so its single quotes are doubled first. LIKE
        // also treats _ and % as wildcards, which is why the returned rows are checked again for
        // the exact name.
        var databases = await executor.ExecuteQueryAsync(
            $"SHOW DATABASES LIKE '{EscapeLiteral(databaseName)}'",
            null);

        if (ContainsName(databases, databaseName))
        {
            logger.LogInformation(
                "Skipping creation of DATABASE {DatabaseName}, it already exists",
                databaseName);
            return MaybeError<string>.NoError();
        }

        logger.LogInformation("Creating database {DatabaseName}.", databaseName);
        // IF NOT EXISTS keeps the statement from failing if the database appears between the SHOW
        // check and this create.
        return await RunCreateAsync(
            executor,
            $"CREATE DATABASE IF NOT EXISTS {databaseName}",
            $"database {databaseName}",
            logger);
    }

    public static async Task<MaybeError<string>> CreateSchemaIfMissingAsync(
        IDbExecutor executor,
        string databaseName,
        string schemaName,
        ILogger logger)
    {
        var qualifiedSchemaName = $"{databaseName}.{schemaName}";
        // The lookup is limited to databaseName, so a schema with the same name in another
        // database does not count as existing.
        var schemas = await executor.ExecuteQueryAsync(
            $"SHOW SCHEMAS LIKE '{EscapeLiteral(schemaName)}' IN DATABASE {databaseName}",
            null);

        if (ContainsName(schemas, schemaName))
        {
            logger.LogInformation(
                "Skipping creation of SCHEMA {QualifiedSchemaName}, it already exists",
                qualifiedSchemaName);
            return MaybeError<string>.NoError();
        }

        logger.LogInformation("Creating schema {QualifiedSchemaName}.", qualifiedSchemaName);
        return await RunCreateAsync(
            executor,
            $"CREATE SCHEMA IF NOT EXISTS {qualifiedSchemaName}",
            $"schema {qualifiedSchemaName}",
            logger);
    }

    private static string? EscapeLiteral(string? value)
    {
        // Doubles each single quote so the value can sit inside a SQL string literal, e.g. a'b
        // becomes a''b; a null input returns null.
        return value?.Replace("'", "''");
    }

    private static bool ContainsName(List<Dictionary<string, object>> rows, string name)
    {
        // A row matches when its "name" value, compared ignoring case, equals the requested name;
        // an empty result set gives false.
        return rows.Any(row =>
            DefaultMetadataOperations.TryGetValueCaseInsensitive(row, "name", out var value) &&
            string.Equals(value?.ToString(), name, StringComparison.OrdinalIgnoreCase));
    }

    private static async Task<MaybeError<string>> RunCreateAsync(
        IDbExecutor executor,
        string sql,
        string objectName,
        ILogger logger)
    {
        string? result;
        try
        {
            // Only DbException is turned into a Failure here; any other exception type propagates
            // to the caller.
            result = await executor.ExecuteScalarAsync<string>(sql, null);
        }
        catch (DbException exception)
        {
            logger.LogError(exception, "Failed to create {ObjectName}.", objectName);
            return MaybeError<string>.Failure($"Failed to create {objectName}: {exception.Message}");
        }

        // Even without an exception, the returned status text must be accepted by the interpreter,
        // otherwise the create counts as failed.
        if (!SnowflakeMessagesInterpreter.ObjectCreationResultIndicatesSuccess(result, true))
        {
            logger.LogError("Failed to create {ObjectName}.", objectName);
            // A null scalar result is reported as "no result" so the failure message is never
            // blank.
            return MaybeError<string>.Failure($"Failed to create {objectName}: {result ?? "no result"}");
        }

        logger.LogInformation("Successfully created {ObjectName}.", objectName);
        return MaybeError<string>.NoError();
    }
}
