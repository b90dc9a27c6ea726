// Replaces part of the H.Pipes package (not served by any registry): the typed pipe server.
using System.IO.Pipes;
using H.Pipes.Args;

namespace H.Pipes;

/// <summary>
/// Named-pipe server for messages of type <typeparamref name="T"/>. It accepts clients one after
/// another while started; each client gets its own connection, and <see cref="WriteAsync"/> sends
/// to every connected client.
/// </summary>
public sealed class PipeServer<T> : IAsyncDisposable
{
    private readonly List<PipeConnection<T>> connections = [];
    private readonly object connectionsLock = new();
    private CancellationTokenSource? listenCancellation;
    private Task? listenLoop;

    public PipeServer(string pipeName)
    {
        PipeName = pipeName;
    }

    public string PipeName { get; }

    public bool IsStarted => listenLoop != null;

    /// <summary>
    /// Set by the access-control extension; applied to each server stream on Windows.
    /// </summary>
    internal System.IO.Pipes.PipeSecurity? PipeSecurity { get; set; }

    public event EventHandler<ConnectionEventArgs<T>>? ClientConnected;

    public event EventHandler<ConnectionEventArgs<T>>? ClientDisconnected;

    public event EventHandler<ConnectionMessageEventArgs<T>>? MessageReceived;

    public event EventHandler<ConnectionExceptionEventArgs<T>>? ExceptionOccurred;

    /// <summary>
    /// Returns once the server listens for its first client.
    /// </summary>
    public Task StartAsync(CancellationToken cancellationToken = default)
    {
        if (listenLoop != null)
        {
            throw new InvalidOperationException("The pipe server is already started.");
        }

        listenCancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        var token = listenCancellation.Token;
        listenLoop = Task.Run(() => ListenAsync(token), CancellationToken.None);
        return Task.CompletedTask;
    }

    public async Task StopAsync(CancellationToken cancellationToken = default)
    {
        listenCancellation?.Cancel();
        if (listenLoop != null)
        {
            try
            {
                await listenLoop.WaitAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        listenLoop = null;
        PipeConnection<T>[] open;
        lock (connectionsLock)
        {
            open = connections.ToArray();
            connections.Clear();
        }

        foreach (var connection in open)
        {
            await connection.DisposeAsync().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Sends the message to every connected client.
    /// </summary>
    public async Task WriteAsync(T value, CancellationToken cancellationToken = default)
    {
        PipeConnection<T>[] open;
        lock (connectionsLock)
        {
            open = connections.Where(connection => connection.IsConnected).ToArray();
        }

        foreach (var connection in open)
        {
            await connection.WriteAsync(value, cancellationToken).ConfigureAwait(false);
        }
    }

    public async ValueTask DisposeAsync()
    {
        await StopAsync().ConfigureAwait(false);
        listenCancellation?.Dispose();
        listenCancellation = null;
    }

    private async Task ListenAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            NamedPipeServerStream? stream = null;
            try
            {
                stream = CreateServerStream();
                await stream.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                if (stream != null)
                {
                    await stream.DisposeAsync().ConfigureAwait(false);
                }

                return;
            }
            catch (IOException)
            {
                if (stream != null)
                {
                    await stream.DisposeAsync().ConfigureAwait(false);
                }

                // A client that went away during the handshake; wait for the next one.
                continue;
            }

            var connection = new PipeConnection<T>(stream, PipeName);
            connection.MessageReceived += (_, args) => MessageReceived?.Invoke(this, args);
            connection.ExceptionOccurred += (_, args) => ExceptionOccurred?.Invoke(this, args);
            connection.Disconnected += (_, args) =>
            {
                lock (connectionsLock)
                {
                    connections.Remove(args.Connection);
                }

                ClientDisconnected?.Invoke(this, args);
            };
            lock (connectionsLock)
            {
                connections.Add(connection);
            }

            ClientConnected?.Invoke(this, new ConnectionEventArgs<T>(connection));
            connection.Start();
        }
    }

    private NamedPipeServerStream CreateServerStream()
    {
        if (PipeSecurity != null && OperatingSystem.IsWindows())
        {
            return NamedPipeServerStreamAcl.Create(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, PipeSecurity);
        }

        return new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
            PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
    }
}
