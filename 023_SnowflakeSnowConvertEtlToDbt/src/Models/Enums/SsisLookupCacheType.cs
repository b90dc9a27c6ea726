namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

/// <summary>
/// How a Lookup component caches its reference data.
/// </summary>
public enum SsisLookupCacheType
{
    /// <summary>
    /// The reference dataset is loaded into memory for faster lookups.
    /// </summary>
    FullCache = 0,

    /// <summary>
    /// Rows are retrieved from disk on demand.
    /// </summary>
    PartialCache = 1,

    /// <summary>
    /// No caching; rows are read from disk for every matching operation.
    /// </summary>
    NoCache = 2
}
