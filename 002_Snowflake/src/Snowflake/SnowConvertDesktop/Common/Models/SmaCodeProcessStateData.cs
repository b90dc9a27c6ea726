namespace Snowflake.SnowConvertDesktop.Common.Models;

/// <summary>
/// State data container for SMA code processing.
/// </summary>
public class SmaCodeProcessStateData
{
    /// <summary>
    /// Can be null; nothing forces a descriptor to be set.
    /// </summary>
    public SmaCodeProcessProgressDescriptor Descriptor { get; set; }
}
