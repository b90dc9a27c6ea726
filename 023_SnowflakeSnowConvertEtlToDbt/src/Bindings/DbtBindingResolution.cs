namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

/// <summary>
/// Resolved bindings for a single ETL mapping or session.
/// Each field is independently nullable so the caller can fall back to its own
/// defaults when a particular piece of information is missing.
/// </summary>
public sealed class DbtBindingResolution
{
    /// <summary>
    /// The resolver may leave any field null. Database and schema are also null when the
    /// common-binding collapse finds connections that disagree.
    /// </summary>
    public string? Database { get; init; }

    public string? Schema { get; init; }

    public string? Role { get; init; }

    public string? Warehouse { get; init; }

    public string? Account { get; init; }
}
