namespace Miberia.Snow.Assessment.Testbed;

using System.Collections.Generic;

/// <summary>
/// Aligns groups of key columns.
/// </summary>
public interface ICompositeKeyColumns
{
    /// <summary>
    /// Pairs up the two key column lists into aligned groups.
    /// </summary>
    IEnumerable<KeyColumnGroup> AlignedGroups(IReadOnlyList<string> first, IReadOnlyList<string> second);
}
