// Replaces part of the H.Pipes package (not served by any registry): the typed pipe client.
using System.IO.Pipes;
using H.Pipes.Args;

namespace H.Pipes;

/// <summary>
/// Named-pipe client for messages of type <typeparamref name="T"/> on this machine. With
/// <see cref="AutoReconnect"/> on, a lost connection is opened again in the background.
/// </summary>
public sealed class PipeClient<T> : IAsyncDisposable
{
    private readonly SemaphoreSlim connectLock = new(1, 1);
    private bool disposed;
    private bool disconnectRequested;

    /// <summary>
    /// Unlike the H.Pipes constructor, this one takes no reconnection interval and no formatter.
    /// </summary>
    public PipeClient(string pipeName, string serverName = ".")
    {
        PipeName = pipeName;
        ServerName = serverName;
    }

    public string PipeName { get; }

    public string ServerName { get; }

    public bool AutoReconnect { get; set; } = true;

    public PipeConnection<T>? Connection { get; private set; }

    public bool IsConnected => Connection?.IsConnected == true;

    public event EventHandler<ConnectionEventArgs<T>>? Connected;

    public event EventHandler<ConnectionEventArgs<T>>? Disconnected;

    public event EventHandler<ConnectionMessageEventArgs<T>>? MessageReceived;

    public event EventHandler<ConnectionExceptionEventArgs<T>>? ExceptionOccurred;

    /// <summary>
    /// Waits until the server accepts the connection or the token is canceled.
    /// </summary>
    public async Task ConnectAsync(CancellationToken cancellationToken = default)
    {
        ObjectDisposedException.ThrowIf(disposed, this);
        await connectLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            if (IsConnected)
            {
                return;
            }

            disconnectRequested = false;
            // This stub sends data over the named pipe it connects to. H.Pipes instead first reads
            // a per-connection pipe name from the server, then connects to that pipe.
            var stream = new NamedPipeClientStream(ServerName, PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            try
            {
                await stream.ConnectAsync(cancellationToken).ConfigureAwait(false);
            }
            catch
            {
                await stream.DisposeAsync().ConfigureAwait(false);
                throw;
            }

            var connection = new PipeConnection<T>(stream, PipeName);
            connection.MessageReceived += (_, args) => MessageReceived?.Invoke(this, args);
            connection.ExceptionOccurred += (_, args) => ExceptionOccurred?.Invoke(this, args);
            connection.Disconnected += OnConnectionDisconnected;
            Connection = connection;
            Connected?.Invoke(this, new ConnectionEventArgs<T>(connection));
            connection.Start();
        }
        finally
        {
            connectLock.Release();
        }
    }

    public async Task DisconnectAsync(CancellationToken cancellationToken = default)
    {
        disconnectRequested = true;
        var connection = Connection;
        Connection = null;
        if (connection != null)
        {
            await connection.DisposeAsync().ConfigureAwait(false);
        }
    }

    public async Task WriteAsync(T value, CancellationToken cancellationToken = default)
    {
        if (!IsConnected && AutoReconnect && !disconnectRequested)
        {
            await ConnectAsync(cancellationToken).ConfigureAwait(false);
        }

        var connection = Connection ?? throw new InvalidOperationException($"The pipe client '{PipeName}' is not connected.");
        await connection.WriteAsync(value, cancellationToken).ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync()
    {
        if (disposed)
        {
            return;
        }

        await DisconnectAsync().ConfigureAwait(false);
        disposed = true;
        connectLock.Dispose();
    }

    private void OnConnectionDisconnected(object? sender, ConnectionEventArgs<T> args)
    {
        Disconnected?.Invoke(this, args);
        if (AutoReconnect && !disconnectRequested && !disposed)
        {
            // The reconnect starts at once on a background task. H.Pipes instead waits on a
            // reconnection timer set by its interval.
            _ = Task.Run(async () =>
            {
                try
                {
                    Connection = null;
                    await ConnectAsync().ConfigureAwait(false);
                }
                catch (Exception exception)
                {
                    ExceptionOccurred?.Invoke(this, new ConnectionExceptionEventArgs<T>(args.Connection, exception));
                }
            });
        }
    }
}
