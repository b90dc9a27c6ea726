namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// Where the row order a lagging value relies on comes from.
/// </summary>
public enum LaggerOrderSource
{
    /// <summary>
    /// None (0) means no ordering source is known, so the lagging value has no defined row order.
    /// </summary>
    None = 0,
    Sorter,
    SourceQualifierSqlQuery,
    SourceQualifierSortedPorts,
}
