using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvertDesktop.Common.Utils;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.SqlServer.Operations;

/// <summary>
/// SQL Server implementation of deployment operations
/// </summary>
public class SqlServerDeploymentOperations(
    IQueryProvider queryProvider,
    IExecutorProvider executorProvider,
    ILogger<SqlServerDeploymentOperations> logger)
    : DefaultDeploymentOperations(queryProvider, executorProvider, logger)
{
    /// <summary>
    /// Captures the schema name after CREATE SCHEMA as a bracketed name with ]] escapes, a
    /// double-quoted name with "" escapes, or a bare token up to whitespace, semicolon, bracket or
    /// quote.
    /// </summary>
    private static readonly Regex CreateSchemaName = new(
        @"^\s*CREATE\s+SCHEMA\s+(?<name>\[(?:[^\]]|\]\])+\]|""(?:[^""]|"""")+""|[^\s;\[\]""]+)",
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant);

    /// <summary>
    /// Database-scoped deploys must NOT name the database inside object DDL; the leading database
    /// qualifier is stripped so objects resolve as 2-part schema.object names.
    /// </summary>
    public override async Task DeployObjectAsync(TopLevelObjectType objectType, string objectDefinitions, string selectedDatabase)
    {
        // Database objects keep their qualifier because they name the database itself; with no
        // selected database the DDL is left fully qualified.
        if (objectType != TopLevelObjectType.Database && !string.IsNullOrEmpty(selectedDatabase))
        {
            objectDefinitions = SqlServerIdentifiers.StripLeadingDatabaseQualifierFromCreateStatement(objectDefinitions);
        }

        // A bare CREATE SCHEMA X fails when the schema already exists (msg 2714).
        // Wrap it so it only runs when the schema is missing; every other object passes
        // through untouched.
        if (objectType == TopLevelObjectType.Schema)
        {
            // Runs after qualifier stripping, so the wrapped text, which is re-escaped as a
            // literal, is the final DDL.
            objectDefinitions = CreateSchemaOnlyWhenMissing(objectDefinitions);
        }

        // Passes null because the qualifier has already been handled here; passing the database
        // through would let the base treat it as database-scoped again.
        await base.DeployObjectAsync(objectType, objectDefinitions, selectedDatabase: null);
    }

    /// <summary>
    /// Drops the object without naming its database when the run targets a specific database.
    /// </summary>
    public override async Task DropObjectIfExistsAsync(
        TopLevelObjectType objectType,
        string objectName,
        string selectedDatabase,
        IReadOnlyList<string>? argTypes = null)
    {
        if (objectType != TopLevelObjectType.Database && !string.IsNullOrEmpty(selectedDatabase))
        {
            objectName = SqlServerIdentifiers.StripLeadingDatabaseQualifierFromObjectName(objectName);
        }

        // Database and argument types are both dropped before the base call, so only the possibly
        // stripped name reaches it.
        await base.DropObjectIfExistsAsync(objectType, objectName, null, null);
    }

    /// <summary>
    /// Wraps CREATE SCHEMA so it is a no-op when the schema already exists, so re-declaring a schema
    /// (msg 2714) does not abort the rest of the batch.
    /// </summary>
    private static string CreateSchemaOnlyWhenMissing(string ddl)
    {
        Match match = CreateSchemaName.Match(ddl);
        // CREATE SCHEMA AUTHORIZATION x has no schema name, so the keyword would be captured as
        // one; such DDL, and DDL the pattern cannot read, is returned unchanged.
        if (!match.Success || match.Groups["name"].Value.Equals("AUTHORIZATION", StringComparison.OrdinalIgnoreCase))
        {
            return ddl;
        }

        string schemaName = UnquoteSchemaName(match.Groups["name"].Value);
        // Single quotes are escaped for the SCHEMA_ID literal and again for the whole DDL inside
        // EXEC, because both sit in N'...' string literals.
        return $"IF SCHEMA_ID(N'{DdlUtils.EscapeLiteral(schemaName)}') IS NULL EXEC(N'{DdlUtils.EscapeLiteral(ddl)}')";
    }

    /// <summary>
    /// Makes sure the schema exists before objects are deployed into it, connecting to the selected
    /// database when one is given. Creates only missing schemas (IF SCHEMA_ID IS NULL); other object
    /// types are a no-op.
    /// </summary>
    public override async Task EnsureContainerExistsAsync(
        TopLevelObjectType objectType,
        string objectName,
        string? selectedDatabase)
    {
        if (objectType != TopLevelObjectType.Schema)
        {
            return;
        }

        string schema = UnquoteSchemaName(objectName);
        // Re-brackets the plain name with ]] escaping so names with spaces or brackets stay one
        // identifier inside CREATE SCHEMA.
        string quotedSchema = "[" + schema.Replace("]", "]]") + "]";
        string ensureSchemaSql = $"IF SCHEMA_ID(N'{DdlUtils.EscapeLiteral(schema)}') IS NULL " +
            $"EXEC(N'CREATE SCHEMA {DdlUtils.EscapeLiteral(quotedSchema)}')";

        // Connects to the selected database only when the provider defines catalog connection
        // keys; otherwise the default connection string is used and the schema is created wherever
        // it points.
        string connectionString = !string.IsNullOrEmpty(selectedDatabase) && DatabaseConnectionStringKeys is var keys && keys != null
            ? ConnectionStringBoundTo(selectedDatabase, keys.Value)
            : GetConnectionString();

        IDbExecutor executor = ExecutorProvider.GetOrCreateExecutorAsync(
            connectionString,
            new DbExecutionConfiguration(60, true));

        GetCancellationToken().ThrowIfCancellationRequested();
        Logger.LogInformation("Ensuring schema '{Schema}' exists in database '{Database}'.", schema, selectedDatabase is null ? null : ToConnectionDatabase(selectedDatabase));
        await executor.ExecuteQueryAsync(ensureSchemaSql);
    }

    private static string UnquoteSchemaName(string name)
    {
        // Strips one layer of brackets and undoes ]] escaping; null or one-character input falls
        // through and is returned as is.
        if (name?.Length >= 2 && name[0] == '[' && name[^1] == ']')
        {
            return name[1..^1].Replace("]]", "]");
        }

        if (name?.Length >= 2 && name[0] == '"' && name[^1] == '"')
        {
            return name[1..^1].Replace("\"\"", "\"");
        }

        return name;
    }

    /// <summary>
    /// Normalizes the database name for connection use, falling back to the name as given.
    /// </summary>
    protected override string? ToConnectionDatabase(string database)
        => SnowflakeIdentifierFolding.NormalizeQuotedPart(database) ?? database;

    /// <summary>
    /// INFORMATION_SCHEMA.TABLES is current-database scoped, so catalog setup must connect to each database
    /// to populate its database's mapping cache (connection key: database).
    /// </summary>
    protected override (string Preferred, string Fallback)? DatabaseConnectionStringKeys
        => DatabaseCatalogConnectionString.KeysFor(DbType.SqlServer);
}
