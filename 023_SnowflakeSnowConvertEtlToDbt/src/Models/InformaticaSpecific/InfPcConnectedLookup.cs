using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// A connected Lookup transformation. It is considered Dynamic if it generates a new
/// lookup row for the dynamic cache (NewLookupRowPort != null); otherwise it is Static.
/// </summary>
public class InfPcConnectedLookup : InfPcLookup
{
    public string? NewLookupRowPort { get; set; }

    /// <summary>
    /// True whenever NewLookupRowPort is non-null, even if it is an empty string; this is what
    /// makes the lookup dynamic.
    /// </summary>
    public bool GeneratesNewLookupRow => NewLookupRowPort is not null;

    public List<DynamicLookupPort> DynamicPorts { get; set; } = [];

    /// <summary>
    /// Null when no dialect is known.
    /// </summary>
    public SourceLanguage? ConnectionDialect { get; set; }
}
