namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Result of classifying a FailureRecord: whether it's untestable, for what reason.
/// </summary>
internal readonly record struct UntestableClassification(
    bool IsUntestable,
    UntestableReason? Reason,
    string Detail)
{
    /// <summary>
    /// The only factory that sets IsUntestable, so an untestable result always carries a reason.
    /// </summary>
    public static UntestableClassification Untestable(UntestableReason reason, string detail) =>
        new(true, reason, detail);

    /// <summary>
    /// Detail is null even though the type says non-null, so readers must check IsUntestable before
    /// using Detail.
    /// </summary>
    public static UntestableClassification Testable { get; } =
        new(false, null, null!);

    /// <summary>
    /// Null for a testable result; otherwise the snake_case wire code of the reason.
    /// </summary>
    public string? ReasonCode => Reason?.ToReasonCode();
}
