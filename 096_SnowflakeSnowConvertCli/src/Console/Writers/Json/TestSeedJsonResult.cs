/*
 * Builds the JSON shape of a test seed job result, copying every field and turning empty
 * collections into null. Five properties carry JsonIgnoreCondition.Never, so they are written even
 * when false or zero. The remaining properties follow whatever ignore condition the serializer
 * applies by default.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Controls which fields appear in the JSON output of the test seed result.
/// </summary>
public sealed record TestSeedJsonResult(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] bool Success,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] int TotalExecutionsFound,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] int TestFilesCreated,
    int StubFilesCreated,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] int TotalTestCases,
    IReadOnlyList<string>? SeedErrors,
    IReadOnlyList<string>? UnmatchedProcedures,
    int UnparsedStatementCount,
    IReadOnlyList<SkippedCodeUnitInfo>? SkippedCodeUnits,
    int EtlTestFilesCreated,
    int EtlSkippedCount,
    IReadOnlyDictionary<string, int>? EtlSkipReasons,
    IReadOnlyList<string>? UnresolvedBindings,
    IReadOnlyList<int>? MissingBindingArgs,
    IReadOnlyList<string>? MissingFixtures,
    IReadOnlyList<string>? UnreadableScripts,
    int HoistedBindingCount,
    int NotTestableCount,
    IReadOnlyList<TestSeedNotTestableUnit>? NotTestableUnits)
{
    /// <summary>
    /// Maps the job result field by field in constructor order; each collection goes through an
    /// emptiness check, so zero seed errors give SeedErrors null instead of an empty array.
    /// </summary>
    public static TestSeedJsonResult From(TestSeedJobResult result) => new(
        result.Success,
        result.TotalExecutionsFound,
        result.TestFilesCreated,
        result.StubFilesCreated,
        result.TotalTestCases,
        NullIfEmpty(result.SeedErrors),
        NullIfEmpty(result.UnmatchedProcedures),
        result.UnparsedStatementCount,
        NullIfEmpty(result.SkippedCodeUnits),
        result.EtlTestFilesCreated,
        result.EtlSkippedCount,
        result.EtlSkipReasons.Count is 0 ? null : result.EtlSkipReasons,
        NullIfEmpty(result.UnresolvedBindings),
        NullIfEmpty(result.MissingBindingArgs),
        NullIfEmpty(result.MissingFixtures),
        NullIfEmpty(result.UnreadableScripts),
        result.HoistedBindingCount,
        result.NotTestableCount,
        NullIfEmpty(result.NotTestableUnits));

    /// <summary>
    /// Returns the same instance when it has at least one item; a null argument throws on Count, so
    /// callers must pass a non-null list.
    /// </summary>
    private static IReadOnlyList<T>? NullIfEmpty<T>(IReadOnlyList<T> items)
        => items.Count is 0 ? null : items;
}
