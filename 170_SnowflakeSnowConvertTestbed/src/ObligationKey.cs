using System;
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// The obligation half of the experiment scope key: one arm of one judged condition.
///
/// <see cref="Object"/> is the extracted object whose predicate holds the condition.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal readonly record struct ObligationKey(
    [property: Key(0)] string? Object,
    [property: Key(1)] string BranchId,
    [property: Key(2)] BranchArm Arm)
{
    /// <summary>Both arms the analyzer asks about for one judged condition, satisfying first.</summary>
    internal static IEnumerable<ObligationKey> ArmsOf(string? obj, string branchId)
    {
        // The satisfying arm is always yielded before the negating one; callers that pair results
        // by position depend on that order.
        yield return new ObligationKey(obj, branchId, BranchArm.Satisfying);
        yield return new ObligationKey(obj, branchId, BranchArm.Negating);
    }
}
