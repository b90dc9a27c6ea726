namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// One seeded case, already classified: the CSV row plus its call
/// kind and the category that kind maps to. For the CTE and scalar-table
/// builds, the row is the comparator-projected prefix (what the comparator
/// reads as scalar-table inputs). For the procedure build, it is the full
/// row (what <c>SEED_TEST</c> reads as its parameters).
/// </summary>
/// <param name="Row">The row's values. May shrink after construction to drop InOut columns at the procedure build layer; classification (Kind, Category) is unaffected.</param>
/// <param name="Kind">The seeder's per-row provenance.</param>
/// <param name="Category">Derived by transitive closure from <paramref name="Kind"/> - not supplied independently (see <see cref="SeedCallKindText"/>).</param>
/// <param name="ToleratesSourceError">Closure flag - TRUE for Boundary and NotFound.</param>
/// <param name="Reaches">Branch arms this case reaches (empty for non-CTE builds; populated by the coverage model for the Traffic Lights test-generation feedback loop).</param>
internal sealed record SeededCase(
    IReadOnlyList<object?> Row,
    SeedCallKind Kind,
    SeedCaseCategory Category,
    bool ToleratesSourceError,
    IReadOnlyList<SeedArmRef> Reaches);
