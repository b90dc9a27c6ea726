namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Emit;

/// <summary>The arm's branch — a test-side VALUE, not an Emit declaration.</summary>
internal sealed record BranchArmId(string BranchId, int Line, string Predicate, BranchArm Arm);

internal static class ArmReachText
{
    /// <summary>
    /// This maps an ArmReach value to a lowercase token. Any value outside the two named members
    /// throws instead of producing text.
    /// </summary>
    internal static string ToToken(ArmReach via) => via switch
    {
        ArmReach.Arguments => "arguments",
        ArmReach.Data => "data",
        _ => throw new ArgumentOutOfRangeException(nameof(via)),
    };
}

/// <summary>One statement reaching an arm, and whether it got there through its arguments or through data.</summary>
internal sealed record ArmHit(ExecStatement Call, ArmReach Via);

/// <summary>An arm is either reached by a hit, or left unreached with a reason.</summary>
internal sealed record BranchArmCoverage
{
    /// <summary>
    /// The constructor is private so that only Reached and Unreached can build an instance, which
    /// keeps exactly one of Hit and Reason set.
    /// </summary>
    private BranchArmCoverage(BranchArmId id, ArmHit hit, string reason)
    {
        Id = id;
        Hit = hit;
        Reason = reason;
    }

    public BranchArmId Id { get; }

    public ArmHit Hit { get; }

    public string Reason { get; }

    /// <summary>
    /// A reached arm carries its hit and a null Reason.
    /// </summary>
    public static BranchArmCoverage Reached(BranchArmId id, ArmHit hit) => new(id, hit, null);

    /// <summary>
    /// An unreached arm carries a reason and a null Hit.
    /// </summary>
    public static BranchArmCoverage Unreached(BranchArmId id, string reason) => new(id, null, reason);
}

/// <summary>The arms a single call reaches.</summary>
internal sealed record CallCoverage(ExecStatement Call, IReadOnlyList<BranchArmId> Reaches);

/// <summary>Per procedure, per arm value (unordered): every arm is reached, or accepted by name + reason.</summary>
internal sealed record ProcedureCoverage(
    string Procedure,
    int Calls,
    IReadOnlyList<BranchArmCoverage> Arms,
    string BelowTarget,
    IReadOnlyList<CallCoverage> Cases = null)
{
    /// <summary>
    /// A null Cases argument is replaced by an empty array, so readers of Cases never see null,
    /// even when a record is built without that parameter.
    /// </summary>
    public IReadOnlyList<CallCoverage> Cases { get; init; } = Cases ?? Array.Empty<CallCoverage>();
}
