namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// One column carried unmodified through the Normalizer.
/// </summary>
public class PassthroughColumn
{
    /// <summary>Output port name on the Normalizer instance.</summary>
    public string OutputPortName { get; set; } = string.Empty;

    /// <summary>
    /// Upstream column name this passthrough is mapped from.
    /// </summary>
    public string UpstreamColumnName { get; set; } = string.Empty;
}
