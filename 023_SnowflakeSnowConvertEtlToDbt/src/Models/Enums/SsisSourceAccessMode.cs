namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

/// <summary>
/// String constants for <c>OleDbSource</c> access modes.
/// </summary>
public static class SsisSourceAccessMode
{
    /// <summary>"0" — plain table or view source.</summary>
    public const string TableOrView = "0";

    /// <summary>"1" — table or view whose name comes from a variable.</summary>
    public const string VariableTable = "1";

    /// <summary>"2" — <c>SqlCommand</c> property.</summary>
    public const string SqlCommand = "2";

    /// <summary>"3" — <c>SqlCommandVariable</c> property.</summary>
    public const string SqlCommandFromVariable = "3";
}
