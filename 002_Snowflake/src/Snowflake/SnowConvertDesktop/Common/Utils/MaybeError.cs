namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// The outcome of an operation that returns nothing but may fail: <see cref="Ok"/>, or not Ok with
/// an <see cref="Error"/> describing why. The default value is a failure without an error.
/// </summary>
public readonly struct MaybeError<T>
{
    private MaybeError(bool ok, T? error)
    {
        Ok = ok;
        Error = error;
    }

    public bool Ok { get; }

    /// <summary>Why the operation failed; default when it did not.</summary>
    public T? Error { get; }

    public static MaybeError<T> NoError() => new(true, default);

    public static MaybeError<T> Failure(T error) => new(false, error);

    public override string ToString() => Ok ? "Ok" : $"Error: {Error}";
}
