using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// JSON-serializable payload for <c>SnowConvert test lineage</c>. Distinct from
/// <see cref="EtlLineageRunResult"/> because the JSON contract must stay stable
/// for any orchestrator scraping this output even when the internal run-result
/// shape changes.
/// </summary>
public sealed record TestLineageJsonResult(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] string OutputPath)
{
    /// <summary>
    /// Projects the orchestrator's run-result onto the JSON contract. Keeping
    /// this conversion colocated with the DTO means the orchestrator → CLI
    /// surface is one call, and any shape change has a single edit point.
    /// </summary>
    public static TestLineageJsonResult From(EtlLineageRunResult result)
        => new TestLineageJsonResult(result.OutputPath);
}
