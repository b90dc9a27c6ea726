using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// One branch arm credited to an expected row: the arm token (<see cref="BranchArmText"/>), the global
/// branch id, the mechanism token that earned the credit (<see cref="CreditMechanismText"/>), the
/// branch predicate, and whether the fill was verified (null when unknown).
/// </summary>
internal sealed record RowBranchArm(
    [property: JsonPropertyName("arm")] string Arm,
    [property: JsonPropertyName("branch_id")] string BranchId,
    [property: JsonPropertyName("mechanism")] string Mechanism,
    [property: JsonPropertyName("predicate")] string? Predicate,
    [property: JsonPropertyName("fill_verified"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] bool? FillVerified);
