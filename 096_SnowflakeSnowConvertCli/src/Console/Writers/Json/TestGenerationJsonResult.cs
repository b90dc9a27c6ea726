/*
 * Flattens a test-generation result into the record that is written as JSON, and hands coverage
 * off to CoverageJsonResult.From. Success and the five case counts are marked never-ignore, so
 * they are written even when they are false or zero. Empty lists, blank error text and zero
 * optional counts are turned into null, so a serializer set to skip nulls would leave them out.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

public sealed record TestGenerationJsonResult(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    bool Success,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    int TotalCases,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    int Passed,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    int Failed,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    int Errors,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    int NoBaseline,
    string? UserFriendlyError,
    IReadOnlyList<string>? BaselineFiles,
    CoverageJsonResult? Coverage,
    int? CapturedRows,
    IReadOnlyList<FailedTestCase>? FailedCases,
    IReadOnlyList<EtlDeployRecord>? DeployRecords,
    int? DeployDryRunUnits,
    int? Vacuous,
    IReadOnlyList<VacuousTestCase>? VacuousCases,
    int? NotRun)
{
    /// <summary>
    /// Count is read on BaselineFiles, FailedCases, DeployRecords and VacuousCases, so the source
    /// result must supply these lists as non-null, even when they are empty.
    /// </summary>
    public static TestGenerationJsonResult From(TestGenerationResult result) => new(
        Success: result.Success,
        TotalCases: result.TotalCases,
        Passed: result.Passed,
        Failed: result.Failed,
        Errors: result.Errors,
        NoBaseline: result.NoBaseline,
        UserFriendlyError: string.IsNullOrWhiteSpace(result.UserFriendlyError) ? null : result.UserFriendlyError,
        BaselineFiles: result.BaselineFiles.Count == 0 ? null : result.BaselineFiles,
        Coverage: CoverageJsonResult.From(result.Coverage),
        CapturedRows: result.CapturedRows,
        FailedCases: result.FailedCases.Count == 0 ? null : result.FailedCases,
        DeployRecords: result.DeployRecords.Count == 0 ? null : result.DeployRecords,
        DeployDryRunUnits: result.DeployDryRunUnits == 0 ? null : result.DeployDryRunUnits,
        Vacuous: result.Vacuous == 0 ? null : result.Vacuous,
        VacuousCases: result.VacuousCases.Count == 0 ? null : result.VacuousCases,
        NotRun: result.NotRun == 0 ? null : result.NotRun);
}
