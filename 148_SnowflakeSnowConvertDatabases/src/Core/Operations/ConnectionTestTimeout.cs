using System;
using Snowflake.SnowConvert.Databases.Utils;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

/// <summary>
/// Recognises the connection timeout failure and renders its message.
/// </summary>
public static class ConnectionTestTimeout
{
    /// <summary>
    /// IsTimeout matches on this prefix, so changing the wording here also changes which messages
    /// are recognised.
    /// </summary>
    public const string MessagePrefix = "Timed out connecting to the database";

    /// <summary>
    /// Whether <paramref name="message"/> carries the timeout failure, so only
    /// an actual time-out — never some unrelated failure — is reported as one.
    /// </summary>
    public static bool IsTimeout(string message) =>
        message != null && message.StartsWith(MessagePrefix, StringComparison.Ordinal);

    /// <summary>
    /// Builds the timeout message, flattening the exception chain so the
    /// underlying cause is reported rather than dropped.
    /// </summary>
    public static string Describe(Exception ex, int attempts) =>
        $"{MessagePrefix} ({attempts} attempts): {ExceptionUtils.FlattenException(ex)}";
}
