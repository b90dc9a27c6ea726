/*
 * Three-valued outcome of evaluating a check: satisfied, violated or undecidable.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

internal enum CheckEvalResult
{
    Satisfied = 0,
    Violated = 1,
    Undecidable = 2,
}
