namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// The result of probing the source connection: either the connection
/// opened, or it did not and names the missing part.
/// </summary>
/// <param name="SourceClock">The source's own clock reading, when available.
/// </param>
/// <param name="MissingPart">Set exactly when the connection did not open.
/// </param>
/// <param name="Library">The driver name, when known.
/// </param>
/// <param name="Detail">The driver's own error text for a failed attempt.
/// </param>
public sealed record SourceConnectionCheck(
    DateTime? SourceClock,
    SourceConnectionPart? MissingPart,
    string? Library,
    string? Detail)
{
    /// <summary>True when the source accepted the connection.</summary>
    public bool Opened => MissingPart is null;
}
