/*
 * Compares table names after normalizing and lowercasing, treating them as equal when they match
 * fully or when at least one has no dot and their last segments match, e.g. db.s.orders and
 * ORDERS. Hashing uses only the last segment, so names that compare equal hash alike.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;
internal sealed class TableNameComparer : IEqualityComparer<string>
{
    public static readonly TableNameComparer Instance = new();
    public bool Equals(string? x, string? y)
    {
        // Two nulls are equal; a null and a name are not.
        if (x is null || y is null)
        {
            return x is null && y is null;
        }
        var nx = Normalize(x);
        var ny = Normalize(y);
        if (string.Equals(nx, ny, StringComparison.Ordinal))
        {
            return true;
        }
        return (!nx.Contains('.') || !ny.Contains('.'))
            && string.Equals(BranchAtomBinder.LastSegment(nx), BranchAtomBinder.LastSegment(ny), StringComparison.Ordinal);
    }
    public int GetHashCode(string obj)
        => StringComparer.Ordinal.GetHashCode(BranchAtomBinder.LastSegment(Normalize(obj!)));
    internal static string Normalize(string table)
        => Snowflake.SnowConvert.Testbed.Emit.IdentifierNormalizer.StripQualifiedName(table).ToLowerInvariant();
}
