namespace Snowflake.SnowConvert.Cli.Console.Formatting;

/// <summary>
/// A minimal progress helper that executes a callback synchronously on Report calls.
///
/// This is primarily useful inside Spectre.Console <c>ProgressTask.StartTask</c> delegates
/// because it avoids the extra async hop used by the BCL <see cref="System.Progress{T}"/> implementation.
/// </summary>
internal sealed class InlineProgress<T> : System.IProgress<T>
{
    private readonly System.Action<T> _handler;

    public InlineProgress(System.Action<T> handler)
    {
        _handler = handler;
    }

    public void Report(T value)
    {
        // The handler runs on the caller's thread before Report returns.
        _handler(value);
    }
}
