namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// The one normalization of an assignment variable to its bare name.
/// </summary>
internal static class TestbedVariableNames
{
    /// <summary>
    /// Strips leading variable sigils (<c>@</c> or <c>:</c>) from a
    /// mapping destination name, leaving a name already stored bare
    /// untouched. A null destination yields an empty string.
    /// </summary>
    public static string Normalize(string? name) => name?.TrimStart('@', ':') ?? string.Empty;
}
