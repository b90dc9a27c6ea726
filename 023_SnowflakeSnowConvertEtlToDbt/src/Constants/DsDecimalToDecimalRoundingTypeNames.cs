namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// String values of the <c>DecimalToDecimalFunction.RoundingType</c> field.
/// The four names are verbatim from the DataStage BASIC reference.
/// </summary>
public static class DsDecimalToDecimalRoundingTypeNames
{
    /// <summary>Round toward positive infinity.</summary>
    public const string Ceil = "CEIL";

    /// <summary>Round toward negative infinity.</summary>
    public const string Floor = "FLOOR";

    /// <summary>Round to nearest, ties away from zero.</summary>
    public const string RoundInf = "ROUND_INF";

    /// <summary>Truncate toward zero.</summary>
    public const string TruncZero = "TRUNC_ZERO";
}
