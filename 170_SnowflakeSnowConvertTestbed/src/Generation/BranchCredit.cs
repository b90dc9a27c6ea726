namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One pin's credit for a branch arm: the arm, the branch and predicate it belongs to, whether the fill
/// was verified (when known), and the mechanism that earned the credit.
/// </summary>
internal readonly record struct BranchCredit(
    BranchArm Arm,
    string BranchId,
    string Predicate,
    bool? FillVerified,
    CreditMechanism Mechanism);
