namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

/// <summary>
/// Members are grouped by the kind of dependency they describe; Unknown is the default value.
/// </summary>
public enum DependencyStatus
{
    Unknown,

    // User Code File
    Parsed,
    PartiallyParsed,
    NotParsed,

    // External
    Supported,
    NotSupported,

    // Existence
    Exists,
    DoesNotExists,
}
