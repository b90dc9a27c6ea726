using System.Collections.Generic;
using System.Data.Common;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.Teradata.Queries;

/// <summary>
/// Provides deployment queries for Teradata.
/// </summary>
public class TeradataDeploymentQueries : IDeploymentQueries
{
    /// <summary>
    /// Teradata connection-string key for the default database.
    /// </summary>
    public const string DatabaseConnectionKey = "Database";

    /// <summary>
    /// Teradata treats databases and schemas as the same namespace; the session default
    /// is switched with the DATABASE statement.
    /// </summary>
    public string GetUseDatabaseQuery(string databaseName) => $"DATABASE {QuoteIdentifier(databaseName)}";

    /// <summary>
    /// Teradata treats schema and database interchangeably — the only switch is DATABASE.
    /// </summary>
    public string GetUseSchemaQuery(string schemaName) =>
        throw new System.NotSupportedException(
            "Teradata has no schemas; only DATABASE selects a session context.");

    /// <summary>
    /// Builds a Teradata DROP statement for the given object type.
    /// </summary>
    public string GetDropIfExistsQuery(TopLevelObjectType objectType, string objectName, string selectedDatabase, IReadOnlyList<string>? argTypes = null)
    {
        // Doubling embedded quotes keeps a name like a"b a single identifier, rendered "a""b", so
        // it cannot end the quoted name early.
        var quotedName = QuoteIdentifier(objectName);
        // An empty or null database leaves the name unqualified, so the DROP resolves against the
        // session default set by DATABASE.
        var databasePrefix = string.IsNullOrEmpty(selectedDatabase) ? string.Empty : QuoteIdentifier(selectedDatabase) + ".";

        // The statements carry no IF EXISTS guard, so dropping an absent object fails on the
        // server; argTypes is never used, so overloaded functions are dropped by name alone.
        return objectType switch
        {
            TopLevelObjectType.Table => $"DROP TABLE {databasePrefix}{quotedName}",
            TopLevelObjectType.View => $"DROP VIEW {databasePrefix}{quotedName}",
            TopLevelObjectType.Procedure => $"DROP PROCEDURE {databasePrefix}{quotedName}",
            TopLevelObjectType.Function => $"DROP FUNCTION {databasePrefix}{quotedName}",
            TopLevelObjectType.Macro => $"DROP MACRO {databasePrefix}{quotedName}",
            _ => throw new System.NotSupportedException($"DROP is not supported for object type '{objectType}' on Teradata."),
        };
    }

    /// <summary>
    /// Wraps the name in double quotes and doubles any inner quote, for example my"db becomes
    /// "my""db", which also preserves case and spaces.
    /// </summary>
    internal static string QuoteIdentifier(string identifier) =>
        "\"" + identifier.Replace("\"", "\"\"") + "\"";

    /// <summary>
    /// Extracts the authenticating user from a Teradata connection-string builder, trying the
    /// known key aliases case- and whitespace-insensitively so any driver/connection-string
    /// spelling resolves. Throws if the user cannot be determined.
    /// </summary>
    public static string ExtractUser(DbConnectionStringBuilder builder)
    {
        // Keys are tried in the builder's enumeration order, and the first one with a non-blank
        // value wins.
        foreach (string key in builder.Keys)
        {
            // Removing spaces and lowercasing makes "User ID", "USERID" and "UserId" all match the
            // same alias.
            var normalized = key.Replace(" ", string.Empty).ToLowerInvariant();
            if (normalized is "username" or "userid" or "uid" or "user")
            {
                // A key that is present but blank is skipped, so a later alias can still supply
                // the user.
                var value = builder[key]?.ToString();
                if (!string.IsNullOrWhiteSpace(value))
                    return value;
            }
        }

        // Reached when no key matches or every matching value is blank; an empty builder always
        // ends here.
        throw new System.InvalidOperationException(
            "Teradata connection string has no recognizable user key (Username/User ID/UID); cannot determine the database owner for CREATE DATABASE / GRANT CREATE FUNCTION.");
    }

    /// <summary>
    /// Owner self-grants for CREATE FUNCTION and CREATE PROCEDURE on the given database.
    /// </summary>
    public static IReadOnlyList<string> GetOwnerSelfGrants(string database, string user) =>
        [
            $"GRANT CREATE FUNCTION ON {QuoteIdentifier(database)} TO {QuoteIdentifier(user)}",
            $"GRANT CREATE PROCEDURE ON {QuoteIdentifier(database)} TO {QuoteIdentifier(user)}",
        ];
}
