/*
 * Cuts a message to 200 characters plus "...", then masks Windows drive paths and Unix paths under
 * Users, home, var or tmp as [PATH].
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Sanitizes error messages before logging/telemetry to remove PII (file paths, usernames).
/// </summary>
public static class ErrorMessageSanitizer
{
    private const int MaxMessageLength = 200;

    public static string Sanitize(string? message)
    {
        if (string.IsNullOrEmpty(message)) return string.Empty;

        // Cutting first means a path split at the limit is still masked, since a match runs until
        // whitespace or a quote.
        var sanitized = message.Length > MaxMessageLength
            ? message[..MaxMessageLength] + "..."
            : message;

        sanitized = WindowsPathPattern.Replace(sanitized, "[PATH]");
        sanitized = UnixPathPattern.Replace(sanitized, "[PATH]");

        return sanitized;
    }

    private static readonly Regex WindowsPathPattern = new(
        @"[A-Za-z]:\\[^\s""']+",
        RegexOptions.Compiled);

    /// <summary>
    /// Other roots stay visible; "/opt/app/log" is left unchanged.
    /// </summary>
    private static readonly Regex UnixPathPattern = new(
        @"/(?:Users|home|var|tmp)/[^\s""']+",
        RegexOptions.Compiled);
}
