// Replaces part of the H.Pipes package (not served by any registry): event arguments.
namespace H.Pipes.Args;

public class ConnectionEventArgs<T> : EventArgs
{
    public ConnectionEventArgs(PipeConnection<T> connection)
    {
        Connection = connection;
    }

    public PipeConnection<T> Connection { get; }
}

public class ConnectionMessageEventArgs<T> : ConnectionEventArgs<T>
{
    public ConnectionMessageEventArgs(PipeConnection<T> connection, T message)
        : base(connection)
    {
        Message = message;
    }

    public T Message { get; }
}

public class ConnectionExceptionEventArgs<T> : ConnectionEventArgs<T>
{
    public ConnectionExceptionEventArgs(PipeConnection<T> connection, Exception exception)
        : base(connection)
    {
        Exception = exception;
    }

    public Exception Exception { get; }
}
