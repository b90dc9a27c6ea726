namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Output row for the <c>--list-arms</c> listing: one entry per comparator
/// arm enumerated from the confirmed log.
/// </summary>
internal sealed record SeedArm(string BranchId, int Line, string Predicate, string Arm);

/// <summary>
/// One branch arm a seeded case reaches (structural-coverage → test-generation feedback). Computed at
/// query time during ProcessCaseCsv() from the case row re-emulated with a branch recorder; a
/// compact reference into the coverage model's branch register rather than a coupling to its
/// types.
/// </summary>
internal sealed record SeedArmRef(string BranchId, string Arm);
