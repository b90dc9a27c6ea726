/*
 * Turns a test-generation coverage outcome into a flat record for JSON output, with one shape for
 * success and one for failure. A failed outcome keeps its reason, code and suggestion, sets the
 * counted and total procedure counts to zero and leaves out both views. A successful outcome
 * carries both views and the counts, with the failure fields set to null. The unbuilt procedure
 * count and the report directory are passed through in both cases.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

public sealed record CoverageJsonResult(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    bool Succeeded,
    string? UnavailableReason,
    string? Code,
    string? Suggestion,
    CoverageViewJsonResult? Converted,
    CoverageViewJsonResult? Source,
    int CountedProcedures,
    int TotalProcedures,
    int UnbuiltProcedures,
    string? ReportDirectory)
{
    /// <summary>
    /// A null outcome gives null, so the parent result's Coverage field is null too.
    /// </summary>
    public static CoverageJsonResult? From(CoverageOutcome? coverage)
    {
        if (coverage == null)
        {
            return null;
        }

        if (!coverage.Succeeded)
        {
            // For example, a failure with 3 unbuilt procedures gives counts 0, 0 and 3 and no
            // views.
            return new CoverageJsonResult(
                Succeeded: false,
                UnavailableReason: coverage.UnavailableReason,
                Code: coverage.Code,
                Suggestion: coverage.Suggestion,
                Converted: null,
                Source: null,
                CountedProcedures: 0,
                TotalProcedures: 0,
                UnbuiltProcedures: coverage.UnbuiltProcedures,
                ReportDirectory: coverage.ReportDirectory);
        }

        return new CoverageJsonResult(
            Succeeded: true,
            UnavailableReason: null,
            Code: null,
            Suggestion: null,
            Converted: CoverageViewJsonResult.From(coverage.Converted),
            Source: CoverageViewJsonResult.From(coverage.Source),
            CountedProcedures: coverage.CountedProcedures,
            TotalProcedures: coverage.TotalProcedures,
            UnbuiltProcedures: coverage.UnbuiltProcedures,
            ReportDirectory: coverage.ReportDirectory);
    }
}
