namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// What gives a branch arm its value once an obligation steers the branch.
///
/// The two mechanisms are what a legal branch-bearing predicate looks like:
/// a comparison's satisfaction is owned by one column's value and realised
/// by solving it, so every other column is free to build the row; a gate's
/// satisfaction is held jointly by independent pins and nothing in the
/// predicate is solved for. An arm of the second kind must contribute no
/// predicate of its own, because a rule that advances one column is not a
/// branch that assigns expected heads.
/// </summary>
internal enum CreditMechanism
{
    /// <summary>
    /// Value rules attribute to the branch as predicates and constraints —
    /// the built-in expected-head branching machinery.
    /// </summary>
    Structural,

    /// <summary>
    /// A gate's pins hold its conjunction after the rule drives its column
    /// constraint; attributed predicates would only re-solve its negations.
    /// </summary>
    ParameterPin,

    LiteralInversion,
    AntiJoinPair,
    CardinalityGate,
    PredicateFill,
}

/// <summary>How a credit mechanism meets the planner's value rules.</summary>
internal static class CreditMechanismRules
{
    /// <summary>Whether value rules may attribute to a branch under this mechanism.</summary>
    internal static bool AttributesToBranch(this CreditMechanism mechanism)
    {
        // Only ParameterPin withholds attribution; any other mechanism, including one added later,
        // attributes by default.
        return mechanism != CreditMechanism.ParameterPin;
    }
}
