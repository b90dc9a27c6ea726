namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// A connected Lookup whose lookup source is a flat file.
/// </summary>
public class InfPcConnectedFlatFileLookup : InfPcConnectedLookup
{
    /// <summary>
    /// Null when the flat-file source has not been set.
    /// </summary>
    public InfPcFlatFileSource? FlatFileSource { get; set; }
}
