using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One predicate column's integer/string plan: the arm it gives the branch, the
/// column constraint the arm pins, the boundary values that attest a firing, and the
/// range density of the pinned column.
/// </summary>
internal sealed record BranchColumnPlan(
    int ColumnIndex,
    string BranchId,
    string Predicate,
    IReadOnlyList<BranchBoundaryValue> BoundaryValues,
    ValueDemand FractionDemand,
    BranchArm Arm,
    CreditMechanism Mechanism,
    bool? FillVerified = null,
    RequiredValue RequiredValue = null,
    ExprState OwnPredicate = null,
    string SourceObject = null,
    string ConjunctionId = null)
{
    /// <summary>
    /// What the statement has to be SHOWN decided on this arm, or null where the verdict
    /// carries no per-statement provenance to answer.
    /// </summary>
    public ObligationKey? Obligation =>
        SourceObject == null ? null : new ObligationKey(SourceObject, BranchId, Arm);

    /// <summary>
    /// The credit this pin records under the given arm.
    /// </summary>
    public BranchCredit CreditOn(BranchArm arm) =>
        new BranchCredit(arm, BranchId, Predicate, FillVerified, Mechanism);

    /// <summary>
    /// Whether this plan's mechanism attributes its credit to the branch.
    /// </summary>
    public bool AttributesToBranch => CreditMechanismRules.AttributesToBranch(Mechanism);

    // Builds a comparison atom: the column reference followed by one literal per value.
    public static ExprState OwnAtom(string column, string op, IReadOnlyList<string> literals)
    {
        // The column operand always comes first, so a two-literal operator such as a range reads
        // its bounds in the order given.
        return new ExprState
        {
            Op = op,
            Args = new[] { new ExprState { Op = "col", Column = column } }
                .Concat(literals.Select(static literal => new ExprState { Op = "lit", Literal = literal })).ToArray(),
        };
    }
}

/// <summary>
/// A distinguished value on one column and whether the relation holds on it. Which arm that
/// settles is read off <see cref="Satisfies"/>.
/// </summary>
internal readonly record struct BranchBoundaryValue(object Value, bool Satisfies)
{
    /// <summary>
    /// A value on which the relation holds settles the satisfying arm and any other value settles
    /// the negating arm, so this is the only mapping from a boundary value to an arm.
    /// </summary>
    public BranchArm Arm => Satisfies ? BranchArm.Satisfying : BranchArm.Negating;
}
