/*
 * Result wrapper holding either a value or an error message; Ok is true exactly when Error is
 * null, and Failure leaves Value at its default.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.History;

public sealed record CoverageResult<T>(T? Value, string? Error)
{
    public bool Ok => Error is null;

    public static CoverageResult<T> Success(T value) => new(value, null);

    public static CoverageResult<T> Failure(string error) => new(default, error);
}
