namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// One dynamic-lookup port from a connected Lookup.
/// </summary>
public class DynamicLookupPort
{
    public string OutputPort { get; set; } =
        string.Empty;

    /// <summary>
    /// Null when the output port has no associated input port.
    /// </summary>
    public string? AssociatedInputPort { get; set; }

    public bool IgnoreInCompare { get; set; }
}
