// Replaces part of the H.Pipes package (not served by any registry): one open pipe end.
using System.IO.Pipes;
using H.Pipes.Args;

namespace H.Pipes;

/// <summary>
/// One connected pipe: reads messages in the background and raises them, writes one message at a
/// time.
/// </summary>
public sealed class PipeConnection<T> : IAsyncDisposable
{
    private readonly PipeStream stream;
    private readonly SemaphoreSlim writeLock = new(1, 1);
    private readonly CancellationTokenSource readCancellation = new();
    private Task? readLoop;
    private int disposed;

    internal PipeConnection(PipeStream stream, string pipeName)
    {
        this.stream = stream;
        PipeName = pipeName;
    }

    public string PipeName { get; }

    public bool IsConnected => Volatile.Read(ref disposed) == 0 && stream.IsConnected;

    /// <summary>
    /// These events are internal here, so code outside the assembly cannot subscribe to them. In
    /// H.Pipes they are public.
    /// </summary>
    internal event EventHandler<ConnectionMessageEventArgs<T>>? MessageReceived;

    internal event EventHandler<ConnectionEventArgs<T>>? Disconnected;

    internal event EventHandler<ConnectionExceptionEventArgs<T>>? ExceptionOccurred;

    internal void Start() => readLoop = Task.Run(ReadLoopAsync);

    public async Task WriteAsync(T value, CancellationToken cancellationToken = default)
    {
        if (!IsConnected)
        {
            throw new InvalidOperationException($"The pipe '{PipeName}' is not connected.");
        }

        await writeLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await PipeMessageFormat.WriteAsync(stream, value, cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            writeLock.Release();
        }
    }

    private async Task ReadLoopAsync()
    {
        try
        {
            while (!readCancellation.IsCancellationRequested)
            {
                var (received, message) = await PipeMessageFormat.ReadAsync<T>(stream, readCancellation.Token).ConfigureAwait(false);
                if (!received)
                {
                    break;
                }

                try
                {
                    MessageReceived?.Invoke(this, new ConnectionMessageEventArgs<T>(this, message!));
                }
                catch (Exception exception)
                {
                    ExceptionOccurred?.Invoke(this, new ConnectionExceptionEventArgs<T>(this, exception));
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exception) when (exception is IOException or ObjectDisposedException or System.Text.Json.JsonException or InvalidDataException)
        {
            ExceptionOccurred?.Invoke(this, new ConnectionExceptionEventArgs<T>(this, exception));
        }

        Disconnected?.Invoke(this, new ConnectionEventArgs<T>(this));
    }

    public async ValueTask DisposeAsync()
    {
        if (Interlocked.Exchange(ref disposed, 1) != 0)
        {
            return;
        }

        readCancellation.Cancel();
        await stream.DisposeAsync().ConfigureAwait(false);
        if (readLoop != null && readLoop.Id != Task.CurrentId)
        {
            try
            {
                await readLoop.ConfigureAwait(false);
            }
            catch
            {
                // The loop reports its own failures.
            }
        }

        readCancellation.Dispose();
        writeLock.Dispose();
    }
}
