namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Snowflake canonical date-part keyword strings used as the <c>unit</c> argument to
/// <c>DATEADD</c>, <c>DATEDIFF</c>, and <c>DATE_PART</c>.
///
/// The visitors normalize an Informatica date-part argument (<c>MM</c>, <c>YYYY</c>, <c>SS</c>…)
/// to one of these lowercase keywords, then emit it as a SQL string literal.
/// </summary>
public static class SnowflakeDatePartNames
{
    /// <summary>
    /// Lowercase keywords emitted as string literals for the unit argument.
    /// </summary>
    public const string Year = "year";
    public const string Month = "month";
    public const string Day = "day";
    public const string Hour = "hour";
    public const string Minute = "minute";
    public const string Second = "second";
}
