namespace Snowflake.SnowConvert.Testing.Seed.Registry;

/// <summary>
/// Single home for the dataset-document sentinels that signal "absent" rather than a
/// real DB object name. They are planner-layer and seed-test-layer values
/// that need no converter binding; every site that reads <c>Target.Database</c>
/// from a document asks this one place so the sentinel
/// literals are defined once instead of duplicated.
/// </summary>
internal static class RegistrySentinels
{
    /// <summary>
    /// Absence of a database is marked with this exact text, matched case-insensitively.
    /// </summary>
    private const string AbsentDatabaseSentinel = "N/A";

    /// <summary>
    /// A null value never matches the sentinel, so it is not treated as absent.
    /// </summary>
    public static bool IsAbsentDatabase(string? value)
        => string.Equals(value, AbsentDatabaseSentinel, StringComparison.OrdinalIgnoreCase);
}
