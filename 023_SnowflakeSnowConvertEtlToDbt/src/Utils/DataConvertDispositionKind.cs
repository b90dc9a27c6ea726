namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Which catalog a Data Convert output column participates in.
/// </summary>
public enum DataConvertDispositionKind
{
    /// <summary>Error-catalog columns.</summary>
    Error,

    /// <summary>Truncation-catalog columns.</summary>
    Truncation,
}
