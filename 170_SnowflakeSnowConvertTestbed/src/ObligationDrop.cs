using System.Collections.Generic;
using System.Linq;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// One obligation the planner could not construct, kept with its reason so the number of rows
/// that belong to an unconstructed target is a durable experiment metric rather than a message
/// in one run's log.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal readonly record struct ObligationDrop(
    [property: Key(0)] ObligationKey Key,
    [property: Key(1)] ObligationDropReason Reason,
    [property: Key(2)] string? Detail)
{
    /// <summary>Both arms of one judged condition, dropped for the same reason.</summary>
    internal static IEnumerable<ObligationDrop> BothArms(
        string obj,
        string branchId,
        ObligationDropReason reason,
        string? detail)
    {
        // Yields two drops, satisfying arm first, each sharing the same reason and detail, so drop
        // counts always move in pairs per condition.
        return ObligationKey.ArmsOf(obj, branchId).Select(key => new ObligationDrop(key, reason, detail));
    }
}
