namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

/// <summary>
/// String constants for <c>OleDbDestination.AccessMode</c>, mirroring the source-side
/// <see cref="SsisSourceAccessMode"/>.
/// </summary>
public static class SsisDestinationAccessMode
{
    /// <summary>
    /// Stored as digit strings. "0" to "2" mean the same as on the source side, but "3" here is
    /// fast load, while on the source "3" is SQL command from a variable.
    /// </summary>
    public const string TableOrView = "0";
    public const string VariableTable = "1";
    public const string SqlCommand = "2";
    public const string TableOrViewFastLoad = "3";
}
