namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Flat, stable projection of the seeding result for the <c>--json</c> contract (US-7).
/// Field names mirror the documented counters one-to-one and are never renamed once
/// released. <see cref="SeedErrorCount"/> is emitted but absent from the plain-text summary.
/// </summary>
public sealed record SeedCounts
{
    /// <summary>
    /// Property names form the JSON contract; renaming one breaks downstream readers of the
    /// counters.
    /// </summary>
    public required int TotalExecutionsFound { get; init; }

    public required int TestFilesCreated { get; init; }

    public required int StubFilesCreated { get; init; }

    /// <summary>
    /// Fed from NotTestableFilesCreated, so the contract name differs from the result field it
    /// projects.
    /// </summary>
    public required int NotTestableCount { get; init; }

    public required int PopulatedFiles { get; init; }

    public required int TotalTestCases { get; init; }

    /// <summary>
    /// This and the other list-backed counters report only lengths; the entries themselves are not
    /// part of this projection.
    /// </summary>
    public required int SkippedCodeUnitsCount { get; init; }

    /// <summary>
    /// Fed from EtlStubFilesCreated; the contract calls these test files.
    /// </summary>
    public required int EtlTestFilesCreated { get; init; }

    public required int EtlSkippedCount { get; init; }

    public required int HoistedBindingCount { get; init; }

    /// <summary>
    /// Emitted here though not in the plain-text summary, so JSON consumers see errors that text
    /// output omits.
    /// </summary>
    public required int SeedErrorCount { get; init; }

    public required int UnmatchedCount { get; init; }

    public required int UnresolvedBindingsCount { get; init; }

    public required int MissingFixturesCount { get; init; }

    public required int MissingBindingArgsCount { get; init; }

    public required int UnreadableScriptsCount { get; init; }

    /// <summary>Projects the full seeding result into the stable counter contract.</summary>
    public static SeedCounts From(TestSeedResult result) => new()
    {
        TotalExecutionsFound = result.TotalExecutionsFound,
        TestFilesCreated = result.TestFilesCreated,
        StubFilesCreated = result.StubFilesCreated,
        NotTestableCount = result.NotTestableFilesCreated,
        PopulatedFiles = result.PopulatedFiles,
        TotalTestCases = result.TotalTestCases,
        SkippedCodeUnitsCount = result.SkippedCodeUnits.Count,
        EtlTestFilesCreated = result.EtlStubFilesCreated,
        EtlSkippedCount = result.EtlSkippedCount,
        HoistedBindingCount = result.HoistedBindingCount,
        SeedErrorCount = result.Errors.Count,
        UnmatchedCount = result.UnmatchedCodeUnits.Count,
        UnresolvedBindingsCount = result.UnresolvedBindings.Count,
        MissingFixturesCount = result.MissingFixtures.Count,
        MissingBindingArgsCount = result.MissingBindingArgs.Count,
        UnreadableScriptsCount = result.UnreadableScripts.Count,
    };
}
