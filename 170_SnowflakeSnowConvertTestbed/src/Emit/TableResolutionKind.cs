/*
 * Outcomes of resolving a table: resolved, name mismatch, ambiguous or not mined.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

internal enum TableResolutionKind
{
    Resolved = 0,
    NameMismatch = 1,
    Ambiguous = 2,
    NotMined = 3,
}
