namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Lifecycle state of a single SPCS container.
/// </summary>
public sealed record SpcsContainerStatus(
    string ContainerName,
    string Status,
    string Message,
    int? RestartCount = null)
{
    /// <summary>
    /// Known container states.
    /// </summary>
    public const string Ready = "READY";
    /// <summary>
    /// Status is a plain string, so values other than these constants can still appear.
    /// </summary>
    public const string Pending = "PENDING";
    public const string Failed = "FAILED";

    /// <summary>
    /// A human-readable, single-line description suitable for an error message.
    /// The Message is only included when it is not blank.
    /// </summary>
    public string Describe() =>
        string.IsNullOrWhiteSpace(Message) ? Status : $"{Status}: {Message}";
}
