using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// JSON-serializable payload for <c>SnowConvert test coverage view</c>. Carries
/// the pre-computed coverage metrics shared with the Desktop's Coverage view
/// subheader so external tools (CI dashboards, codebase-analysis orchestrators)
/// can consume the same numbers the extension renders.
/// </summary>
public sealed record CoverageViewJsonResult(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] string PctDisplay,
    int Covered,
    int Measurable,
    int MeasurableProcedures,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] string ScopeDisplay,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] string MetricBasis)
{
    /// <summary>
    /// Projects the shared view model onto the JSON contract. Keeping this
    /// conversion colocated with the DTO means the orchestrator → CLI surface
    /// is one call and the field names cannot drift between Desktop and CLI.
    /// </summary>
    public static CoverageViewJsonResult From(CoverageViewNumbers view) => new(
        PctDisplay: view.PctDisplay,
        Covered: view.Covered,
        Measurable: view.Measurable,
        MeasurableProcedures: view.MeasurableProcedures,
        ScopeDisplay: view.ScopeDisplay,
        MetricBasis: view.MetricBasis);
}
