namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

/// <summary>
/// Error is the default value, so an unset result reads as a failure.
/// </summary>
public enum ParseResult
{
    Error,
    Success,
    NOT_PARSED,
    // The names the callers of other versions use.
    Unknown,
    PARSE = Success,
    Parsed = Success,
    Successful = Success,
    SUCCESS = Success,
    FAIL = Error,
    NotParsed = NOT_PARSED,
}
