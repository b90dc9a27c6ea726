using System;
using System.Data.Common;
using Npgsql;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Creates PostgreSQL run databases on demand. The connection arrives as a
/// maintenance URL carrying no database, and naming exists for one reason
/// only: so a developer-created database is never destroyed.
/// </summary>
public static class PostgresRunDatabase
{
    const string Prefix = "deterministic_migration_";

    /// <summary>A letters-and-digits run name, safe in a database name unquoted.</summary>
    public static string Name(string sessionTimestamp)
    {
        // Each character that is not a letter or digit becomes an underscore, so "a-b 1" gives
        // deterministic_migration_a_b_1. The same timestamp always maps to the same name.
        var name = new System.Text.StringBuilder(Prefix);
        foreach (char character in sessionTimestamp)
        {
            if (char.IsLetterOrDigit(character)) name.Append(character);
            else name.Append('_');
        }
        return name.ToString();
    }

    /// <summary>
    /// Opens the target name, created if it does not exist. A name outside the
    /// managed family is the developer's own database and is only opened.
    /// </summary>
    public static NpgsqlConnection Open(string connectionString)
    {
        var builder = new NpgsqlConnectionStringBuilder(connectionString);
        // Only names in the managed family are created. Any other name, or no name at all, is
        // opened as given.
        if (builder.Database != null && builder.Database.StartsWith(Prefix, StringComparison.Ordinal))
            EnsureDatabase(builder);

        var connection = new NpgsqlConnection(builder.ConnectionString);
        connection.Open();
        return connection;
    }

    static void EnsureDatabase(NpgsqlConnectionStringBuilder target)
    {
        var name = target.Database!;
        ArgumentException.ThrowIfNullOrWhiteSpace(name);

        var maintenance = new NpgsqlConnectionStringBuilder(target.ConnectionString);
        // The target may not exist yet, so the check and the create run from the postgres
        // maintenance database.
        maintenance.Database = "postgres";
        // The search path is dropped because it has no use on the maintenance connection.
        maintenance.SearchPath = null;

        using var connection = new NpgsqlConnection(maintenance.ConnectionString);
        connection.Open();

        using (var exists = connection.CreateCommand())
        {
            exists.CommandText = "SELECT 1 FROM pg_database WHERE datname = @name";
            exists.Parameters.AddWithValue("name", name);
            // ExecuteScalar returns null when no row matches, which means the database is still
            // missing.
            if (exists.ExecuteScalar() != null) return;
        }

        using var create = connection.CreateCommand();
        create.CommandText = "CREATE DATABASE " + Quote(name);
        // 42P04 means the database already exists. Another process may have created it between the
        // check and this create, and that outcome is accepted.
        try { create.ExecuteNonQuery(); }
        catch (PostgresException exception) when (exception.SqlState == "42P04") { }
    }

    /// <summary>
    /// Embedded double quotes are doubled, so a"b becomes "a""b".
    /// </summary>
    static string Quote(string name) => '"' + name.Replace("\"", "\"\"", StringComparison.Ordinal) + '"';
}
