namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Local context used to explain why conditional handler transformation differs by dialect.
/// </summary>
public struct TdToSSConditionalHandlerLocalContext
{
    /// <summary>
    /// An explicit constructor is needed so the array and string start empty. With default(T) both
    /// would be null and the flag false.
    /// </summary>
    public TdToSSConditionalHandlerLocalContext()
    {
        ExceptionNames = [];
        UnsupportedReason = string.Empty;
        HasSupportedHandlerTypes = false;
    }

    /// <summary>
    /// Teradata exception names applied to the handler.
    /// </summary>
    public string[] ExceptionNames { get; set; }

    /// <summary>
    /// Context-specific reason why the conditional handler is unsupported.
    /// </summary>
    public string UnsupportedReason { get; set; }

    /// <summary>
    /// Indicates whether at least one handler type is supported for the target SQL dialect.
    /// </summary>
    public bool HasSupportedHandlerTypes { get; set; }
}
