namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Conversion applied to the $PARTITION argument.
/// </summary>
public enum TSqlPartitionNumberArgumentConversion
{
    /// <summary>
    /// Unsupported comes first, so the default value never turns on a conversion.
    /// </summary>
    Unsupported,
    None,
    Truncate,
    CastToDate,
    Round
}
