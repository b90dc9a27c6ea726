namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Constants;

/// <summary>
/// Informatica PowerCenter aggregate callable names allowed in
/// <c>CHANGED(aggOut)</c> and <c>AGGES(…)</c> dependency arguments.
/// Case-insensitive at lookup points via <c>string.Equals(..., StringComparison.OrdinalIgnoreCase)</c>.
/// </summary>
public static class InfPcAggregationFunctionNames
{
    /// <summary>
    /// Matching is case-insensitive, so any casing of these names in source expressions is
    /// accepted.
    /// </summary>
    public const string Max = "MAX";
    public const string Min = "MIN";
    public const string Count = "COUNT";
}
