namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// String values of the flags a <c>DecimalToString</c> call may include in its argument
/// list, stored without quotes in <c>DecimalToStringFunction.Flags</c>.
/// </summary>
public static class DsDecimalToStringFlagNames
{
    /// <summary>Keep fractional zeros (do not strip trailing zeros).</summary>
    public const string FixZero = "FIX_ZERO";

    /// <summary>Fold negative zero to positive zero.</summary>
    public const string SuppressZero = "SUPPRESS_ZERO";
}
