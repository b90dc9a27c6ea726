using System.ComponentModel.Composition;
using System.Data.Common;
using Npgsql;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// DI contract: the single <see cref="IAssessmentDatabase"/> a run exports tells
/// every assessment sink backend (SQLite embedded vs PostgreSQL), with
/// <see cref="ConnectionString"/> carrying the connection details. Neither sink type nor connection
/// details are options any caller gets to mix-and-match.
/// </summary>
[Export(typeof(IAssessmentDatabase))]
public sealed class AssessmentDatabase : IAssessmentDatabase
{
    /// <summary>
    /// MEF builds the instance from the run's migration data. Provider, connection and timestamp
    /// come only from there.
    /// </summary>
    [ImportingConstructor]
    public AssessmentDatabase(IMigrationDataService migrationData)
        : this(
            migrationData.AssessmentDatabase,
            migrationData.AssessmentDatabaseConnection,
            migrationData.SessionTimestamp)
    {
    }

    /// <param name="sessionTimestamp">
    /// Run stamp this instance's <see cref="ConnectionString"/> is routed to via
    /// <see cref="PostgresRunDatabase"/> when <paramref name="connection"/> is Postgres. Each
    /// individual run gets its own database rather than its own <c>public</c> schema inside one
    /// shared database </param>
    public AssessmentDatabase(string? provider = null, string? connection = null, string? sessionTimestamp = null)
    {
        var normalized = provider?.Trim() ?? string.Empty;
        var hasConnection = !string.IsNullOrWhiteSpace(connection);
        // The provider "postgres", or no provider but a non-blank connection, selects Postgres.
        // With "postgres" and no connection, the next line throws.
        if (normalized.Equals("postgres", StringComparison.OrdinalIgnoreCase)
            || (normalized.Length == 0 && hasConnection))
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(connection);
            Kind = AssessmentDatabaseKind.Postgres;
            ConnectionString = RunConnection(connection!, sessionTimestamp);
            return;
        }

        // No provider and no connection falls back to SQLite, so ConnectionString stays null.
        if (normalized.Length == 0 || normalized.Equals("sqlite", StringComparison.OrdinalIgnoreCase))
        {
            Kind = AssessmentDatabaseKind.Sqlite;
            return;
        }

        // Any other provider name fails fast instead of silently picking a backend.
        throw new ArgumentException(
            $"Unknown assessment database '{normalized}'. Use sqlite or postgres.");
    }

    public AssessmentDatabaseKind Kind { get; }

    /// <summary>
    /// Connection string for the Postgres backend, routed to this run's database; <c>null</c> for
    /// <see cref="AssessmentDatabaseKind.Sqlite"/>, where the embedded file locator is resolved
    /// from the run output path internally.
    /// </summary>
    public string? ConnectionString { get; }

    /// <summary>
    /// Routes the caller-supplied connection string (whatever database it already names) to this
    /// run's dedicated database (see <see cref="PostgresRunDatabase"/>), dropping the caller's
    /// <c>search_path</c>: it applied to their original database, and would target the wrong
    /// database (or even schema) once the run redirects to its own database.
    /// </summary>
    private static string RunConnection(string connection, string? sessionTimestamp)
    {
        // Without a timestamp the caller's connection string is used unchanged, keeping its own
        // database and search_path.
        if (string.IsNullOrWhiteSpace(sessionTimestamp))
        {
            return connection;
        }

        // Example: the caller's string names database X with a search_path. The result names the
        // run database, with search_path removed.
        return new NpgsqlConnectionStringBuilder(connection)
        {
            Database = PostgresRunDatabase.Name(sessionTimestamp),
            SearchPath = null
        }.ConnectionString;
    }
}
