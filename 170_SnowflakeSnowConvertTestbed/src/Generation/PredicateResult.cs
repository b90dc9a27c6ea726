/*
 * Three-valued outcome of evaluating a predicate: satisfied, violated or undecidable.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

internal enum PredicateResult
{
    Satisfied = 0,
    Violated = 1,
    Undecidable = 2,
}
