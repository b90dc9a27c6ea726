namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

/// <summary>
/// Enumerates how a Lookup component obtains its reference data.
/// </summary>
public enum SsisLookupConnectionType
{
    /// <summary>
    /// Reference data supplied live via an OLE DB connection.
    /// </summary>
    OleDb = 0,

    /// <summary>
    /// Reference data supplied from a Cache Connection Manager result set.
    /// </summary>
    Cache = 1
}
