namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Reading the environment variables that switch behaviour on or pin versions.
/// </summary>
public static class EnvironmentVariableNames
{
    private static readonly string[] TruthyValues = ["1", "true", "yes", "on"];

    /// <summary>
    /// True when the variable is set to 1, true, yes or on (case and surrounding spaces ignored).
    /// </summary>
    public static bool IsTruthyEnvVar(string name)
    {
        var value = Environment.GetEnvironmentVariable(name)?.Trim();
        return value is not null && TruthyValues.Contains(value, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The version (or local package path) a version variable pins; null when it is unset or blank.
    /// </summary>
    public static string? GetVersionEnvVar(string name)
    {
        var value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrWhiteSpace(value) ? null : value;
    }
}
