namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// Which lookup result counts as the hit.
/// </summary>
public enum StickyLookupHit
{
    /// <summary>
    /// Explicit values fix the numbering independently of declaration order.
    /// </summary>
    FirstNonEmpty = 0,
    FirstNonZero = 1,
    FirstRow = 2,
}
