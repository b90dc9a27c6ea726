namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A miss fixed in advance as exactly the value that clears its condition; synthesis
/// always succeeds and returns that value.
/// </summary>
internal sealed record FixedPreparedMiss(object? Miss) : IPreparedMiss
{
    public bool TrySynthesize(Random rng, out object? miss, NumericKeyDomain? domain = null)
    {
        // The stored value is returned as is; the random source and domain are not consulted.
        miss = Miss;

        return true;
    }
}
