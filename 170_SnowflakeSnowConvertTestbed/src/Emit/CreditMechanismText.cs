namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// The machine-readable spelling of a <see cref="CreditMechanism"/>.
/// </summary>
/// <remarks>
/// These tokens are lower-case and underscore-separated, and are never derived from the enum member name by a
/// formatter — a rename of the member must not silently rename the token. <see cref="ToToken"/> and
/// <see cref="TryParse"/> are the only places the two forms meet.
/// </remarks>
internal static class CreditMechanismText
{
    internal const string LiteralInversion = "literal_inversion";
    internal const string AntiJoinPair = "anti_join_pair";
    internal const string CardinalityGate = "cardinality_gate";
    internal const string ParameterPin = "parameter_pin";
    internal const string PredicateFill = "predicate_fill";

    /// <summary>
    /// An enum value with no token throws instead of returning a formatted name, so adding a member
    /// forces a token to be chosen.
    /// </summary>
    internal static string ToToken(CreditMechanism mechanism) => mechanism switch
    {
        CreditMechanism.LiteralInversion => LiteralInversion,
        CreditMechanism.AntiJoinPair => AntiJoinPair,
        CreditMechanism.CardinalityGate => CardinalityGate,
        CreditMechanism.ParameterPin => ParameterPin,
        CreditMechanism.PredicateFill => PredicateFill,
        _ => throw new ArgumentOutOfRangeException(nameof(mechanism)),
    };

    /// <summary>
    /// Matching is exact and case-sensitive. A null, unknown or differently cased token gives null
    /// rather than throwing.
    /// </summary>
    internal static CreditMechanism? TryParse(string? token) => token switch
    {
        LiteralInversion => CreditMechanism.LiteralInversion,
        AntiJoinPair => CreditMechanism.AntiJoinPair,
        CardinalityGate => CreditMechanism.CardinalityGate,
        ParameterPin => CreditMechanism.ParameterPin,
        PredicateFill => CreditMechanism.PredicateFill,
        _ => null,
    };
}
