/*
 * How a contract fact maps: to a report, or to one enrichment kind such as inferred enum or FK
 * chain.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

internal enum ContractFactMapping
{
    Report = 0,
    NullFractionZero = 1,
    InferredEnum = 2,
    MustInclude = 3,
    FkChain = 4,
    TemporalAlignment = 5,
}
