/*
 * Defines identity for merge-key correlation states: same target table and same child and parent
 * column lists, in order, ignoring case, so these states can key hash sets or dictionaries.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

internal sealed class MergeKeyCorrelationIdentityComparer : IEqualityComparer<MergeKeyCorrelationState>
{
    private MergeKeyCorrelationIdentityComparer()
    {
    }

    /// <summary>
    /// Shared singleton; the private constructor leaves this as the only instance.
    /// </summary>
    public static readonly MergeKeyCorrelationIdentityComparer Instance = new();

    public bool Equals(MergeKeyCorrelationState? a, MergeKeyCorrelationState? b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (a is null || b is null)
        {
            return false;
        }

        // Column order counts: [A, B] and [B, A] differ, while Id and ID match.
        return string.Equals(a.TargetTable, b.TargetTable, StringComparison.OrdinalIgnoreCase)
            && a.ChildColumns.SequenceEqual(b.ChildColumns, StringComparer.OrdinalIgnoreCase)
            && a.ParentColumns.SequenceEqual(b.ParentColumns, StringComparer.OrdinalIgnoreCase);
    }

    public int GetHashCode(MergeKeyCorrelationState obj)
    {
        var hash = new HashCode();

        // Hashes the same fields with the same case-insensitive comparer, so states that Equals
        // accepts get equal hashes.
        hash.Add(obj.TargetTable, StringComparer.OrdinalIgnoreCase);

        foreach (var column in obj.ChildColumns)
        {
            hash.Add(column, StringComparer.OrdinalIgnoreCase);
        }

        foreach (var column in obj.ParentColumns)
        {
            hash.Add(column, StringComparer.OrdinalIgnoreCase);
        }

        return hash.ToHashCode();
    }
}
