namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>The result of one parent-key draw for a child group.</summary>
/// <param name="Status">
/// Whether the group drew from its parent or was forced to emit NULL keys.
/// </param>
/// <param name="Values">
/// The parent key's column values in the order the caller requested, set only when
/// <see cref="Status"/> is <see cref="FkDrawStatus.Drawn"/>; <c>null</c> otherwise.
/// </param>
internal readonly record struct FkDrawResult(
    FkDrawStatus Status,
    IReadOnlyList<object?>? Values);
