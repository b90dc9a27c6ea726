/*
 * Whether an error severity comes from a caught error, no error, or is unknown.
 */
namespace Miberia.Snow.TSqlToSnow;

public enum TSqlErrorSeverityScope
{
    Unknown,
    CaughtError,
    NoError
}
