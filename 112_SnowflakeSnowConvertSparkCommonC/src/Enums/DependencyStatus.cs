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

    // The names the dependency calculators of 050 use.
    Found = Exists,
    NotFound = DoesNotExists,
    FullSupport = Supported,
    PartialSupport,
    KnownSqlReference,
    UnknownSqlReference,
    NOT_USED,
    PROCESSING_ERROR,
}
