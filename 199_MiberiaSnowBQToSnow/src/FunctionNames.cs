namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Function names that the BigQuery replacers select, compare against and write (written from its callers,
/// BQUnixFunctionsReplacer, BQUnnestFunctionInsideInReplacer, BQSafeCastFunctionReplacer and BQCastWithFormatReplacer).
/// </summary>
public static class FunctionNames
{
    public const string Unnest = "UNNEST";
    public const string UnixSeconds = "UNIX_SECONDS";
    public const string UnixMillis = "UNIX_MILLIS";
    public const string UnixMicros = "UNIX_MICROS";

    // The Snowflake function the UNIX_* calls become.
    public const string DatePart = "DATE_PART";
    public const string ToVarchar = "TO_VARCHAR";
    public const string ToChar = "TO_CHAR";
    public const string ToDate = "TO_DATE";
    public const string TryToDate = "TRY_TO_DATE";
    public const string ToTime = "TO_TIME";
    public const string TryToTime = "TRY_TO_TIME";
    public const string ToTimestampTz = "TO_TIMESTAMP_TZ";
    public const string TryToTimestampTz = "TRY_TO_TIMESTAMP_TZ";
    public const string ToTimestampNtz = "TO_TIMESTAMP_NTZ";
    public const string TryToTimestampNtz = "TRY_TO_TIMESTAMP_NTZ";
}
