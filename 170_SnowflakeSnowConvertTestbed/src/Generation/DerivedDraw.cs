namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Heuristic, non-contractual strength score for a derived-table candidate row. Higher is stronger: it avoids
/// using the first available row when another row has more statically loadable dependency literals. Ties keep
/// seed order. This is deliberately not a correctness guarantee.
/// </summary>
internal readonly record struct DerivedDraw(int Keys, int Unloadable, string? FirstUnloadable)
{
    /// <summary>
    /// Sentinel with Keys of -1, so any real candidate, even one with zero keys, scores higher and
    /// replaces it.
    /// </summary>
    public static DerivedDraw None { get; } = new(-1, 0, FirstUnloadable: null);
}
