using Snowflake.Data.Client;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

using System;

/// <summary>
/// Recognises the error the Snowflake driver raises when it can't read the
/// private key — an unreadable certificate file, or a passphrase that doesn't
/// open it. In either case the guidance is identical, so build it once here.
/// </summary>
public static class SnowflakePrivateKeyUnreadable
{
    /// <summary>
    /// Shared by Describe and IsPrivateKeyUnreadable; changing it changes what both produce and
    /// recognise.
    /// </summary>
    public const string MessagePrefix = "Could not read the private key";

    /// <summary>ERR_CODE_READING_PRIVATE_KEY_FAILED</summary>
    private const int ReadingPrivateKeyErrorCode = 270052;

    /// <summary>
    /// Matches only on the driver error code, never on message text; null never matches.
    /// </summary>
    public static bool Matches(SnowflakeDbException? exception) =>
        exception is not null && exception.ErrorCode == ReadingPrivateKeyErrorCode;

    /// <summary>
    /// Recognises messages built by Describe; the comparison is ordinal and case-sensitive, and
    /// null gives false.
    /// </summary>
    public static bool IsPrivateKeyUnreadable(string? message) =>
        message is not null && message.StartsWith(MessagePrefix, StringComparison.Ordinal);

    /// <summary>
    /// Prefixes the driver text, so the result always satisfies IsPrivateKeyUnreadable.
    /// </summary>
    public static string Describe(string driverMessage) => $"{MessagePrefix}: {driverMessage}";
}
