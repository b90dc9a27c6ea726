namespace Snowflake.SnowConvert.Testbed.Generation;

internal static class Seeding
{
    private const uint FnvOffsetBasis = 2166136261;
    private const uint FnvPrime = 16777619;
    private const byte Separator = 0x1F;

    internal static int SeedFor(int baseSeed, string table, string column)
    {
        // The unit-separator byte goes between table and column, so "ab"+"c" and "a"+"bc" hash
        // differently.
        var hash = HashBytes(Fnv1aStep(HashBytes(FnvOffsetBasis, System.Text.Encoding.UTF8.GetBytes(table)), Separator), System.Text.Encoding.UTF8.GetBytes(column));
        // The seed is XORed in after the hash, so changing the base seed never changes which
        // column pairs collide.
        return unchecked((int)(hash * FnvPrime) ^ baseSeed);
    }

    // Both jobs end with `hash * FnvPrime ^ seed` and differ only in what is folded first, so a
    // group id and a whole-row link key cannot drift apart.
    internal static int FoldGroupSeed(int runSeed, string groupId) => Fold(groupId, runSeed);
    internal static int HashLinkKey(int groupSeed, string linkKey) => Fold(linkKey, groupSeed);

    private static int Fold(string text, int seed)
    {
        // FNV-1a over the UTF-8 bytes, the same fold SeedFor uses, without the separator.
        var hash = HashBytes(FnvOffsetBasis, System.Text.Encoding.UTF8.GetBytes(text));
        return unchecked((int)(hash * FnvPrime) ^ seed);
    }

    private static uint HashBytes(uint hash, byte[] bytes)
    {
        foreach (var value in bytes)
        {
            hash = Fnv1aStep(hash, value);
        }

        return hash;
    }

    private static uint Fnv1aStep(uint hash, byte value) => (hash ^ value) * FnvPrime;
}
