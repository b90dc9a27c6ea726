/*
 * Tries to produce a miss value from a random source, optionally within a numeric key domain.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

public interface IPreparedMiss
{
    bool TrySynthesize(System.Random rng, out object miss, NumericKeyDomain? domain = null);
}
