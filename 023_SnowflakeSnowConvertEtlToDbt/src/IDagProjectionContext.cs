namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Provider-neutral marker for a DAG-projection context (PowerCenter or SSIS).
/// Lets services that need the input file name (e.g. mining object registry) accept either
/// context type without resorting to duck typing.
/// </summary>
public interface IDagProjectionContext
{
    /// <summary>
    /// Lets a service take either a PowerCenter or an SSIS context through one shared property.
    /// </summary>
    string InputFileName { get; }
}
