using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Provides access to all PackageMemberItems collected during snow assessment.
/// </summary>
public interface IPackageMemberRepository
{
    /// <summary>
    /// Items may be added more than once; readers get the deduplicated view through
    /// EnumerateDistinct.
    /// </summary>
    void Add(PackageMemberItem item);
    /// <summary>
    /// Yields each distinct item once, so repeated additions do not inflate report counts.
    /// </summary>
    IEnumerable<PackageMemberItem> EnumerateDistinct();
    void Clear();
}
