using System.Data.Common;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

/// <summary>
/// Rewrites the database bound on a connection string for the engines whose
/// database is part of it.
/// </summary>
public static class DatabaseCatalogConnectionString
{
    // Connection-string keys recognised for the database.
    private const string InitialCatalogKey = "Initial Catalog";
    /// <summary>
    /// Keys are matched case-insensitively by DbConnectionStringBuilder, so "database=" in the
    /// input is found too.
    /// </summary>
    private const string DatabaseKey = "Database";

    /// <summary>
    /// The connection-string keys (preferred, then fallback) that carry
    /// <paramref name="dbType"/>'s database, or null for an engine whose
    /// database is not part of the connection string.
    /// </summary>
    public static (string Preferred, string Fallback)? KeysFor(DbType dbType) => dbType switch
    {
        DbType.SqlServer => (InitialCatalogKey, DatabaseKey),
        DbType.AzureSynapse => (InitialCatalogKey, DatabaseKey),
        DbType.Redshift => (DatabaseKey, InitialCatalogKey),
        DbType.Postgresql => (DatabaseKey, DatabaseKey),
        DbType.Teradata => (DatabaseKey, DatabaseKey),
        _ => null,
    };

    /// <summary>
    /// Returns null, not the input, for an engine whose database is not in the connection string,
    /// so callers must handle null.
    /// </summary>
    public static string RewriteDatabase(string connectionString, string newDatabase, DbType dbType)
    {
        if (KeysFor(dbType) is { } keys)
        {
            return RewriteDatabase(connectionString, newDatabase, keys.Preferred, keys.Fallback);
        }
        return null;
    }

    /// <summary>
    /// Returns <paramref name="connectionString"/> with its database rewritten
    /// to <paramref name="newDatabase"/>. The database is replaced under
    /// whichever of <paramref name="preferredKey"/> /
    /// <paramref name="fallbackKey"/> already names it (the preferred key when
    /// neither does), leaving every other entry untouched.
    /// </summary>
    public static string RewriteDatabase(
        string connectionString,
        string newDatabase,
        string preferredKey,
        string fallbackKey
    )
    {
        // Parsing throws on a malformed connection string. Rewriting normalises the output format,
        // not just the database value.
        var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };

        // Only one key is written, so a string carrying both keys keeps its other database entry
        // unchanged.
        if (builder.ContainsKey(preferredKey))
        {
            builder[preferredKey] = newDatabase;
        }
        else if (builder.ContainsKey(fallbackKey))
        {
            builder[fallbackKey] = newDatabase;
        }
        else
        {
            // Neither key present: the preferred key is added, for example Redshift gains
            // "Database=".
            builder[preferredKey] = newDatabase;
        }

        return builder.ConnectionString;
    }
}
