using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// The converter's <see cref="Parts.Target"/> <c>ObjectType</c> string
/// vocabulary, in one place so a converter rename cannot silently zero a
/// consumer's discovery across duplicated literals.
/// </summary>
internal static class EtlPartObjectTypes
{
    internal const string Task = "task";

    internal const string SnowflakeDbt = "snowflake-dbt";

    internal const string Model = "model";

    /// <summary>
    /// Case-insensitive target-shape match, tolerating a converter case drift.
    /// </summary>
    internal static bool Matches(string? objectType, string expected)
        => objectType?.Equals(expected, StringComparison.OrdinalIgnoreCase) == true;

    /// <summary>
    /// Whether a part is a task part: a custom-format target whose object type
    /// is <c>task</c>.
    /// </summary>
    internal static bool IsTaskPart(Parts part)
        => part.Target?.Format == TargetFormat.Custom
            && Matches(part.Target?.ObjectType, Task);
}
