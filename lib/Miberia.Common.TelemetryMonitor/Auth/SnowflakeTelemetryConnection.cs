/*
 * Opens one dedicated Snowflake session from a caller's connection string, writes each telemetry
 * payload into it with a parameterized SYSTEM$LOG call, and closes it on release or dispose. A
 * single-slot semaphore serializes configure, send and release, so a send never sees the session
 * replaced partway through. ConfigureAsync must succeed before SendAsync, which otherwise throws.
 */
using System.Data;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.Data.Client;

namespace Miberia.Common.TelemetryMonitor.Auth;

/// <summary>
/// The dedicated Snowflake session that telemetry travels over: opened through the Snowflake
/// driver with the user's own connection string (so it signs in the way that connection does) and
/// closed on release. Each item is written into the session's log with SYSTEM$LOG, the item
/// bound as a parameter.
/// </summary>
public sealed class SnowflakeTelemetryConnection : ISnowflakeTelemetryConnection, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// The payload goes in as the one positional parameter rather than being spliced into the
    /// statement text.
    /// </summary>
    private const string LogStatement = "SELECT SYSTEM$LOG('info', ?)";

    private readonly SemaphoreSlim gate = new(1, 1);
    private SnowflakeDbConnection? connection;

    public bool IsConfigured
    {
        get
        {
            // This read takes no lock, so it only reports the state at that moment; a concurrent
            // configure or release can change it right after.
            var c = connection;
            return c != null && c.State == ConnectionState.Open;
        }
    }

    public async Task ConfigureAsync(string connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
            throw new ArgumentException("A connection string is required.", nameof(connectionString));

        await gate.WaitAsync().ConfigureAwait(false);
        try
        {
            // Any previous session is closed first, so if the new one fails to open, the client is
            // left with no session rather than the old one.
            await CloseAsync().ConfigureAwait(false);
            var opened = new SnowflakeDbConnection { ConnectionString = connectionString };
            try
            {
                await opened.OpenAsync(CancellationToken.None).ConfigureAwait(false);
            }
            catch
            {
                // The half-opened connection is disposed before the exception propagates, so a
                // failed open does not leak it.
                await opened.DisposeAsync().ConfigureAwait(false);
                throw;
            }
            connection = opened;
        }
        finally
        {
            gate.Release();
        }
    }

    public async Task ReleaseAsync()
    {
        await gate.WaitAsync().ConfigureAwait(false);
        try
        {
            await CloseAsync().ConfigureAwait(false);
        }
        finally
        {
            gate.Release();
        }
    }

    public async Task SendAsync(IReadOnlyList<string> payloads, CancellationToken cancellationToken = default)
    {
        await gate.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            var c = connection;
            if (c == null || c.State != ConnectionState.Open)
                throw new InvalidOperationException("The Snowflake telemetry connection is not open.");

            // Payloads are sent one command each, in list order; if one fails, the ones before it
            // were already executed and the rest are not tried. An empty list sends nothing.
            foreach (var payload in payloads)
            {
                using var command = c.CreateCommand();
                command.CommandText = LogStatement;
                var parameter = command.CreateParameter();
                parameter.ParameterName = "1";
                parameter.DbType = DbType.String;
                parameter.Value = payload;
                command.Parameters.Add(parameter);
                await command.ExecuteNonQueryAsync(cancellationToken).ConfigureAwait(false);
            }
        }
        finally
        {
            gate.Release();
        }
    }

    public async ValueTask DisposeAsync()
    {
        await ReleaseAsync().ConfigureAwait(false);
    }

    public void Dispose()
    {
        // Blocks the calling thread until the async release finishes.
        DisposeAsync().AsTask().GetAwaiter().GetResult();
    }

    private async Task CloseAsync()
    {
        var c = connection;
        // The field is cleared before closing, so later calls see no session even when closing
        // throws; the finally still disposes the connection.
        connection = null;
        if (c != null)
        {
            try
            {
                await c.CloseAsync().ConfigureAwait(false);
            }
            finally
            {
                await c.DisposeAsync().ConfigureAwait(false);
            }
        }
    }
}
