namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Function names that the BigQuery replacers select, compare against and write (written from its callers,
/// BQUnixFunctionsReplacer and BQUnnestFunctionInsideInReplacer).
/// </summary>
public static class FunctionNames
{
    public const string Unnest = "UNNEST";
    public const string UnixSeconds = "UNIX_SECONDS";
    public const string UnixMillis = "UNIX_MILLIS";
    public const string UnixMicros = "UNIX_MICROS";

    // The Snowflake function the UNIX_* calls become.
    public const string DatePart = "DATE_PART";
}
