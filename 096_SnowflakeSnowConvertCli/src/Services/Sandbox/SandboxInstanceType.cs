#nullable enable

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Wire values of the sandbox instance types <c>sc sandbox create</c> knows how to build.
/// Kept in one place so the CLI, profile resolution, and spec emission cannot drift on the
/// literal strings the Snowflake service DDL reads.
/// </summary>
public static class SandboxInstanceType
{
    /// <summary>The SSIS-in-Windows type: guest boots SQL Server and SSIS itself.</summary>
    public const string WindowsSsis = "windows-ssis";

    /// <summary>The Oracle type: a container guest serving the embedded PostgreSQL front end.</summary>
    public const string Oracle = "oracle";

    /// <summary>The Linux-container type: an opaque service the operator runs and the proxy reaches.</summary>
    public const string Linux = "linux";

    /// <summary>Every accepted type value, in help order.</summary>
    public static readonly IReadOnlyList<string> All = [WindowsSsis, Oracle, Linux];

    /// <summary>
    /// Maps arbitrary input to a known type, trimmed and lower-cased. Empty or missing input
    /// means <see cref="WindowsSsis"/>. Null when the value isn't recognized, so the
    /// caller can keep its own error message.
    /// </summary>
    /// <param name="value">Raw CLI or input value, possibly null or empty for "not specified".</param>
    public static string? Normalize(string? value)
    {
        // Whitespace-only input counts as not specified and becomes windows-ssis, not an error.
        // Trimming and lower-casing let " Oracle " match "oracle"; anything else outside All
        // returns null.
        var normalized = string.IsNullOrWhiteSpace(value) ? WindowsSsis : value.Trim().ToLowerInvariant();
        // Uses ordinal string comparison over the three literals, so the result is always one of
        // the shared constants or null, never the caller's raw spelling.
        return All.Contains(normalized) ? normalized : null;
    }
}
