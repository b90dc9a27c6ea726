namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

/// <summary>
/// None is the default value and is distinct from Pending, so an unset status can be told apart
/// from one awaiting conversion.
/// </summary>
public enum SqlConversionStatus
{
    None,
    Pending,
    Direct,
    Transformation,
    NotSupported,
    Partial,
    WorkAround,
    NotDefined,
    // The names the SQL elements calculator (146) uses.
    Supported,
    PartiallySupported,
    NotCategorized,
    NeedsReview,
}
