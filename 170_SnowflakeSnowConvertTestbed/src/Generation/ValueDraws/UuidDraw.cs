namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>A random UUID: always parseable and canonical.</summary>
internal sealed class UuidDraw : ValueDraw
{
    internal override object Draw(Random rng)
    {
        Span<byte> bytes = stackalloc byte[16];
        rng.NextBytes(bytes);
        // The random bytes set no version or variant bits; only the formatting is canonical.
        return new Guid(bytes).ToString();
    }
}
