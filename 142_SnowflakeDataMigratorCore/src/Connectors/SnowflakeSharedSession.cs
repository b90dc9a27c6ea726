using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Snowflake.DataMigrator.Core.Connectors;

/// <summary>
/// One recycled Snowflake login per connection string.
/// <para>
/// This session logs in once and hands each caller an ordinary connection. Closing that
/// connection with <see cref="DbConnection.CloseAsync"/> returns the open session to the pool
/// instead of ending it. The session logs back in on demand. Statements still run one caller
/// at a time: this removes logins, it adds no parallelism.
/// </para>
/// </summary>
public sealed class SnowflakeSharedSession
{
    /// <summary>
    /// Keyed by the exact connection string text, ordinal, so two strings that differ only in key
    /// order or case get separate sessions and separate logins.
    /// </summary>
    private static readonly ConcurrentDictionary<string, SnowflakeSharedSession> Sessions =
        new(StringComparer.Ordinal);

    private const string ReadContextSql =
        "SELECT CURRENT_ROLE(), CURRENT_WAREHOUSE(), CURRENT_DATABASE(), CURRENT_SCHEMA(), CURRENT_TRANSACTION()";

    /// <summary>
    /// Returns <c>MULTI_STATEMENT_COUNT</c> to the server default when the session is reused by a
    /// caller that did not ask for it.
    /// </summary>
    private const string UnsetMultiStatementCountSql = "ALTER SESSION UNSET MULTI_STATEMENT_COUNT";

    private readonly ILogger? _logger;
    private readonly SemaphoreSlim _gate = new(1, 1);

    private DbConnection? _connection;
    private SessionContext? _baseline;
    private bool _multiStatementCountSet;

    private SnowflakeSharedSession(ILogger? logger)
        => _logger = logger;

    /// <summary>
    /// The logger is only used when the first caller for a connection string creates the session;
    /// later callers' loggers are ignored.
    /// </summary>
    public static SnowflakeSharedSession For(string connectionString, ILogger? logger = null)
        => Sessions.GetOrAdd(connectionString, _ => new SnowflakeSharedSession(logger));

    /// <summary>
    /// Hands out an exclusive lease on the shared session, logging in first when there is none
    /// yet. Returns <c>null</c> when another caller holds the lease right now.
    /// </summary>
    public async Task<DbConnection?> TryLendAsync(Func<Task<DbConnection>> openSession, bool enableMultiStatementCount)
    {
        // A zero timeout never waits: a busy session yields null at once, so callers must have
        // another way to connect rather than queue here.
        if (!await _gate.WaitAsync(0).ConfigureAwait(false))
        {
            return null;
        }

        try
        {
            var session = _connection;
            // A closed or broken connection is discarded and replaced, and the baseline is read
            // from the fresh login so later resets restore to it.
            if (session is null || session.State != ConnectionState.Open)
            {
                await DropAsync().ConfigureAwait(false);

                session = await openSession().ConfigureAwait(false);
                _connection = session;
                // Recorded before the read, on the assumption that openSession already applied the
                // setting the caller asked for.
                _multiStatementCountSet = enableMultiStatementCount;
                (_baseline, _) = await ReadContextAsync(_connection).ConfigureAwait(false);
            }
            else
            {
                _logger?.LogDebug("Reusing the shared Snowflake session instead of logging in again.");
                await MatchMultiStatementCountAsync(_connection, enableMultiStatementCount).ConfigureAwait(false);
            }

            return new LentConnection(this, _connection);
        }
        catch
        {
            // Any failure while lending leaves no half-set-up session behind, and releases the
            // gate since no lease exists to release it later.
            await DropAsync().ConfigureAwait(false);
            _gate.Release();
            throw;
        }
    }

    /// <summary>
    /// Returns the lent session — or logs it out when its context cannot be put back.
    /// </summary>
    private async Task ReturnAsync()
    {
        try
        {
            // A session whose context cannot be reset is logged out rather than handed to the next
            // caller in a changed state.
            if (_connection is null || !await TryResetAsync(_connection).ConfigureAwait(false))
            {
                await DropAsync().ConfigureAwait(false);
            }
        }
        finally
        {
            // Always released, even if dropping throws, so one failed return cannot lock the
            // session for every later caller.
            _gate.Release();
        }
    }

    private async Task MatchMultiStatementCountAsync(DbConnection connection, bool enable)
    {
        // Only toggled when the request differs from the session's current state, which saves a
        // statement on every reuse.
        if (enable == _multiStatementCountSet)
        {
            return;
        }

        await ExecuteAsync(connection,
            enable ? "ALTER SESSION SET MULTI_STATEMENT_COUNT = 0" : UnsetMultiStatementCountSql).ConfigureAwait(false);

        _multiStatementCountSet = enable;
    }

    /// <summary>
    /// Puts the session back the way the login negotiated it: rolls back a transaction the
    /// previous caller left open and restores its role, warehouse, database and schema.
    /// </summary>
    private async Task<bool> TryResetAsync(DbConnection connection)
    {
        var baseline = _baseline;
        if (connection.State != ConnectionState.Open || baseline is null)
        {
            return false;
        }

        try
        {
            var (current, inTransaction) = await ReadContextAsync(connection).ConfigureAwait(false);

            // CURRENT_TRANSACTION() is non-null only while a transaction is open; rolling it back
            // first keeps the USE statements below out of the previous caller's work.
            if (inTransaction is not null)
            {
                await ExecuteAsync(connection, "ROLLBACK").ConfigureAwait(false);
            }

            if (current == baseline)
            {
                return true;
            }

            if (!await TryRestoreContextAsync(connection, baseline, current).ConfigureAwait(false))
            {
                _logger?.LogInformation(
                    "The shared Snowflake session's context changed in a way that cannot be undone; logging it out.");
                return false;
            }

            // Checked rather than trusted to the restore above.
            var (restored, _) = await ReadContextAsync(connection).ConfigureAwait(false);
            return restored == baseline;
        }
        catch (Exception e)
        {
            _logger?.LogWarning(e, "Could not reset the shared Snowflake session; logging it out.");
            return false;
        }
    }

    private async Task<bool> TryRestoreContextAsync(DbConnection connection, SessionContext baseline, SessionContext current)
    {
        if (!string.Equals(current.Role, baseline.Role, StringComparison.Ordinal))
        {
            // A null baseline value cannot be restored with a USE statement, so the session is
            // given up instead.
            if (baseline.Role is null)
            {
                return false;
            }

            await ExecuteAsync(connection, $"USE ROLE {Quote(baseline.Role)}").ConfigureAwait(false);
            // Switching the primary role resets secondary roles, so they are applied again after
            // USE ROLE.
            await SnowflakeSecondaryRoles.ApplyAllAsync(connection, _logger).ConfigureAwait(false);
        }

        if (!string.Equals(current.Warehouse, baseline.Warehouse, StringComparison.Ordinal))
        {
            if (baseline.Warehouse is null)
            {
                return false;
            }

            await ExecuteAsync(connection, $"USE WAREHOUSE {Quote(baseline.Warehouse)}").ConfigureAwait(false);
        }

        var databaseChanged = !string.Equals(current.Database, baseline.Database, StringComparison.Ordinal);
        if (databaseChanged)
        {
            if (baseline.Database is null)
            {
                return false;
            }

            await ExecuteAsync(connection, $"USE DATABASE {Quote(baseline.Database)}").ConfigureAwait(false);
        }

        // A database switch resets the schema too, so the schema is restored whenever the database
        // changed, even if its name matches.
        if (databaseChanged || !string.Equals(current.Schema, baseline.Schema, StringComparison.Ordinal))
        {
            if (baseline.Schema is null)
            {
                // A database was given without a schema; switching to it is all that can be restored.
                return databaseChanged;
            }

            await ExecuteAsync(
                    connection,
                    $"USE SCHEMA {Quote(baseline.Database)}.{Quote(baseline.Schema)}")
                .ConfigureAwait(false);
        }

        return true;
    }

    private async Task DropAsync()
    {
        // Fields are cleared before disposing so a failing dispose still leaves the session marked
        // as gone.
        var session = _connection;
        _connection = null;
        _baseline = null;
        _multiStatementCountSet = false;

        if (session is null)
        {
            return;
        }

        try
        {
            await session.DisposeAsync().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger?.LogDebug(e, "Closing the shared Snowflake session failed.");
        }
    }

    private static async Task<(SessionContext Context, string? OpenTransaction)> ReadContextAsync(DbConnection connection)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = ReadContextSql;

        await using var reader = await command.ExecuteReaderAsync().ConfigureAwait(false);
        if (await reader.ReadAsync().ConfigureAwait(false) is false)
        {
            throw new InvalidOperationException("Reading the Snowflake session context returned no row.");
        }

        var context = new SessionContext(
            Role: Text(0),
            Warehouse: Text(1),
            Database: Text(2),
            Schema: Text(3));

        return (context, Text(4));

        // Convert.ToString keeps non-string column values usable; DBNull maps to null so it
        // compares equal to an unset baseline.
        string? Text(int ordinal) => reader.IsDBNull(ordinal)
            ? null
            : Convert.ToString(reader.GetValue(ordinal));
    }

    private static async Task ExecuteAsync(DbConnection connection, string sql)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        await command.ExecuteNonQueryAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Doubles embedded quotes, so an identifier like a"b becomes "a""b" and stays case-sensitive.
    /// </summary>
    private static string Quote(string identifier) => $"\"{identifier.Replace("\"", "\"\"")}\"";

    /// <summary>
    /// The part of the session the login negotiated and every caller is entitled to find intact
    /// on its way out: who it is, where it is computing, and which database and schema it
    /// started on.
    /// </summary>
    private sealed record SessionContext(string? Role, string? Warehouse, string? Database, string? Schema);

    /// <summary>
    /// A lease on the shared session. Closing or disposing it hands the session back once.
    /// </summary>
    private sealed class LentConnection : DbConnection
    {
        private readonly SnowflakeSharedSession _owner;
        private readonly DbConnection _session;
        private int _returned;

        public LentConnection(SnowflakeSharedSession owner, DbConnection session)
        {
            _owner = owner;
            _session = session;
        }

        private bool Returned => Volatile.Read(ref _returned) == 1;

        [AllowNull]
        public override string ConnectionString
        {
            get => _session.ConnectionString;
            set => throw new NotSupportedException("The connection string of a shared Snowflake session cannot change.");
        }

        public override int ConnectionTimeout => _session.ConnectionTimeout;

        public override string Database => _session.Database;

        public override string DataSource => _session.DataSource;

        public override string ServerVersion => _session.ServerVersion;

        /// <summary>
        /// After return the lease reports Closed even though the shared session underneath stays
        /// open for the next caller.
        /// </summary>
        public override ConnectionState State => Returned ? ConnectionState.Closed : _session.State;

        public override void ChangeDatabase(string databaseName) => Session.ChangeDatabase(databaseName);

        /// <summary>
        /// Opening is a no-op that only checks the lease is still held; the session is already open
        /// when lent.
        /// </summary>
        public override void Open() => _ = Session;

        public override Task OpenAsync(CancellationToken cancellationToken)
        {
            _ = Session;
            return Task.CompletedTask;
        }

        public override void Close() => ReturnAsync().GetAwaiter().GetResult();

        public override Task CloseAsync() => ReturnAsync();

        public override ValueTask DisposeAsync() => new(ReturnAsync());

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReturnAsync().GetAwaiter().GetResult();
            }

            base.Dispose(disposing);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
            => Session.BeginTransaction(isolationLevel);

        protected override DbCommand CreateDbCommand() => Session.CreateCommand();

        private DbConnection Session => Returned
            ? throw new InvalidOperationException("This Snowflake connection was closed and its session handed back.")
            : _session;

        private Task ReturnAsync()
        {
            // Exchange makes the hand-back happen once, even when Close, Dispose and DisposeAsync
            // are all called or race.
            if (Interlocked.Exchange(ref _returned, 1) != 0)
            {
                return Task.CompletedTask;
            }

            return _owner.ReturnAsync();
        }
    }
}
