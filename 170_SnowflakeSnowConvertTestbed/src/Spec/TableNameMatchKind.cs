/*
 * Result of matching a table name: unknown (the zero default), bound, or ambiguous by quoting or
 * by suffix.
 */
namespace Snowflake.SnowConvert.Testbed.Spec;

internal enum TableNameMatchKind
{
    Unknown = 0,
    Bound = 1,
    AmbiguousQuoting = 2,
    AmbiguousSuffix = 3,
}
