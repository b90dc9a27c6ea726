namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

/// <summary>
/// Resolved orchestration-project bindings (schema + compute warehouse).
/// Either field may be null when neither the orchestration overrides block nor the
/// defaultTarget supplies a value.
/// </summary>
public sealed class DbtOrchestrationBinding
{
    /// <summary>
    /// Either value falls back to defaultTarget only when the orchestration block leaves it null;
    /// an empty string counts as set.
    /// </summary>
    public string? Schema { get; init; }

    public string? Warehouse { get; init; }
}
