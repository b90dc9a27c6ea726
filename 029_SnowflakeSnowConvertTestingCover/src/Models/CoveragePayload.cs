/*
 * Records forming a JSON coverage payload for one run: an optional type, a run id, a completeness
 * flag with the reasons it is incomplete, and a list of procedures, each carrying an id, a name
 * and its CoverageStatement list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

public sealed record CoveragePayload
{
    [JsonPropertyName("type")]
    public string? Type { get; init; }

    [JsonPropertyName("run_id")]
    public required string RunId { get; init; }

    [JsonPropertyName("complete")]
    public bool Complete { get; init; }

    /// <summary>
    /// Initialized to an empty list, so a payload built without reasons serializes an empty array
    /// rather than null.
    /// </summary>
    [JsonPropertyName("incomplete_reasons")]
    public List<string> IncompleteReasons { get; init; } = new();

    [JsonPropertyName("procedures")]
    public required List<CoverageProcedure> Procedures { get; init; }
}

public sealed record CoverageProcedure
{
    [JsonPropertyName("procedure_id")]
    public required string ProcedureId { get; init; }

    [JsonPropertyName("procedure")]
    public required string Procedure { get; init; }

    [JsonPropertyName("statements")]
    public required List<CoverageStatement> Statements { get; init; }
}
