using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// One procedure of the coverage report: how many calls the log makes to it, why it falls short of the target (null
/// when it does not), its mined branch arms and how many a call reaches, and each call with the arms it reaches.
/// </summary>
internal sealed record ProcedureCoverageEntry(
    [property: JsonPropertyName("procedure")] string Procedure,
    [property: JsonPropertyName("calls")] int Calls,
    [property: JsonPropertyName("below_target"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? BelowTarget,
    [property: JsonPropertyName("arm_count")] int ArmCount,
    [property: JsonPropertyName("arms_reached")] int ArmsReached,
    [property: JsonPropertyName("arms")] IReadOnlyList<BranchArmEntry> Arms,
    [property: JsonPropertyName("cases")] IReadOnlyList<CallCaseEntry> Cases);

/// <summary>
/// One mined branch arm: the branch, its line and predicate, the arm, and either the call that reaches it (and
/// whether through its arguments or the data) or the reason none does.
/// </summary>
internal sealed record BranchArmEntry(
    [property: JsonPropertyName("branch_id")] string BranchId,
    [property: JsonPropertyName("line")] int Line,
    [property: JsonPropertyName("predicate")] string Predicate,
    [property: JsonPropertyName("arm")] string Arm,
    [property: JsonPropertyName("reached_by"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ReachedBy,
    [property: JsonPropertyName("reached_via"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ReachedVia,
    [property: JsonPropertyName("reason"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? Reason);

/// <summary>One call of the log: its rendered statement, how its arguments were chosen, and the arms it reaches.</summary>
internal sealed record CallCaseEntry(
    [property: JsonPropertyName("call")] string Call,
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonPropertyName("reaches")] IReadOnlyList<ArmRefEntry> Reaches);

/// <summary>A reached arm named by its branch and arm.</summary>
internal sealed record ArmRefEntry(
    [property: JsonPropertyName("branch_id")] string BranchId,
    [property: JsonPropertyName("arm")] string Arm);
