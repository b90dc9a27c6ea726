namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// The plan-YAML token catalog for <see cref="SeedCallKind"/>, with each kind's
/// <see cref="SeedCaseCategory"/> and source-error tolerance derived by transitive
/// closure from the kind itself - no caller supplies category or tolerance
/// separately. A genuinely new kind is one row here; <see cref="SeedCallKindTextTests"/>
/// fails until that row exists.
/// </summary>
internal static class SeedCallKindText
{
    /// <summary>
    /// Kind -> (YAML token, category, tolerates source error). Sole authority for
    /// the closure; no kind is pushed through <see cref="Parse"/> to map onto itself.
    /// </summary>
    private static readonly IReadOnlyDictionary<SeedCallKind, (string Token, SeedCaseCategory Category, bool Tolerates)> Table =
        new Dictionary<SeedCallKind, (string, SeedCaseCategory, bool)>
        {
            // Tokens must stay unique because ByToken is built with ToDictionary, which throws on
            // a duplicate token when the type initializes. Logged and Unknown rows exist only for
            // rendering and categorizing, because Parse never returns them by token lookup. Only
            // Boundary and NotFound set Tolerates to true.
            [SeedCallKind.Logged] = ("logged", SeedCaseCategory.DataDriven, false),
            [SeedCallKind.Unknown] = ("unknown", SeedCaseCategory.DataDriven, false),
            [SeedCallKind.Base] = ("base", SeedCaseCategory.DataDriven, false),
            [SeedCallKind.Witness] = ("witness", SeedCaseCategory.DataDriven, false),
            [SeedCallKind.Sampled] = ("sampled", SeedCaseCategory.DataDriven, false),
            [SeedCallKind.BranchLiteral] = ("branch_literal", SeedCaseCategory.BusinessLogic, false),
            [SeedCallKind.PairWindow] = ("pair_window", SeedCaseCategory.BusinessLogic, false),
            [SeedCallKind.Pairwise] = ("pairwise", SeedCaseCategory.BusinessLogic, false),
            [SeedCallKind.Boundary] = ("boundary", SeedCaseCategory.EdgeCases, true),
            [SeedCallKind.NotFound] = ("not_found", SeedCaseCategory.EdgeCases, true),
            [SeedCallKind.Null] = ("null", SeedCaseCategory.EdgeCases, false),
        };

    // Derived once from the table; arms cannot drift out of sync. The
    // dictionary comparer is load-bearing: token matching is case-sensitive.
    private static readonly IReadOnlyDictionary<string, SeedCallKind> ByToken = Table
        .ToDictionary(e => e.Value.Token, e => e.Key, StringComparer.Ordinal);

    /// <summary>
    /// Parses a YAML <paramref name="token"/> into its kind. Unknown tokens fail
    /// CLOSED to <see cref="SeedCallKind.Unknown"/> (the DataDriven catch-all); an
    /// absent or empty token reads as <see cref="SeedCallKind.Logged"/>.
    /// </summary>
    internal static SeedCallKind Parse(string? token) =>
        token switch
        {
            null or "" => SeedCallKind.Logged,
            _ when ByToken.TryGetValue(token, out var kind)
                && kind is not SeedCallKind.Logged and not SeedCallKind.Unknown => kind,
            _ => SeedCallKind.Unknown,
        };

    /// <summary>Renders the kind as its plan-YAML token. Throws for an out-of-range value.</summary>
    internal static string ToToken(SeedCallKind kind) => Entry(kind).Token;

    /// <summary>The <see cref="SeedCaseCategory"/> a kind is reported under.</summary>
    internal static SeedCaseCategory CategoryOf(SeedCallKind kind) => Entry(kind).Category;

    /// <summary>
    /// Whether a kind EXPECTS the source (PARSE) to reject: its failure is by
    /// design, absent from presence-coverage, and excluded from the correctness
    /// denominator while still counting as a failure on target.
    /// </summary>
    internal static bool ToleratesSourceError(SeedCallKind kind) => Entry(kind).Tolerates;

    /// <summary>
    /// Every public lookup goes through this method, so a kind missing from Table throws
    /// ArgumentOutOfRangeException here rather than falling back to a default. Parse is the only
    /// path that tolerates unknown input.
    /// </summary>
    private static (string Token, SeedCaseCategory Category, bool Tolerates) Entry(SeedCallKind kind) =>
        Table.TryGetValue(kind, out var entry)
            ? entry
            : throw new ArgumentOutOfRangeException(nameof(kind));
}
