/*
 * Verdict on a fill: verified, unverifiable or contradicted.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

internal enum FillVerdict
{
    Verified = 0,
    Unverifiable = 1,
    Contradicted = 2,
}
