/*
 * A two-part key that compares both parts by ordinal rules ignoring case, so ("a","B") equals
 * ("A","b").
 */
namespace Miberia.Snow.Assessment;

public readonly struct ReportItemKey
{
    public ReportItemKey(string key1, string key2)
    {
        Key1 = key1;
        Key2 = key2;
    }

    private string Key1 { get; }
    private string Key2 { get; }

    public override bool Equals(object? obj)
    {
        if (obj is ReportItemKey key)
        {
            return Equals(key);
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Both parts are upper-cased before hashing so that keys differing only in case hash the
        // same, as Equals needs.
        return HashCode.Combine(Key1.ToUpperInvariant(), Key2.ToUpperInvariant());
    }

    private bool Equals(ReportItemKey other)
    {
        return Key1.Equals(other.Key1, StringComparison.OrdinalIgnoreCase) && Key2.Equals(other.Key2, StringComparison.OrdinalIgnoreCase);
    }
}
