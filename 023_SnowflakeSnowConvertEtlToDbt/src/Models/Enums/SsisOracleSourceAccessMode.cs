namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

/// <summary>
/// String constants for <c>OracleSource.AccessMode</c>.
/// </summary>
public static class SsisOracleSourceAccessMode
{
    /// <summary>
    /// Oracle numbering differs from OLE DB: here "1" is a SQL command, while for OleDbSource "1"
    /// is a variable table name.
    /// </summary>
    public const string Table = "0";
    public const string SqlCommand = "1";
}
