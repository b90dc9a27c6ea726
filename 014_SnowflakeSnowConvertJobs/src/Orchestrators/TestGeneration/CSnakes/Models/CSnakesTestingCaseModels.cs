using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;

/// <summary>
/// A case the Python testing runner ran through its phases but that failed (byte mismatch, probe
/// error, missing baseline or a thrown phase). Part of <see cref="CSnakesTestingResult.FailedCases"/>.
/// </summary>
public class CSnakesFailedCase
{
    [JsonPropertyName("name")]
    public string Name { get; set; } = "";

    /// <summary>The case status as the runner reports it (e.g. FAIL, ERROR).</summary>
    [JsonPropertyName("status")]
    public string Status { get; set; } = "";

    [JsonPropertyName("error_message")]
    public string ErrorMessage { get; set; } = "";

    /// <summary>Set when the failure came from the environment rather than the converted code.</summary>
    [JsonPropertyName("infra_reason")]
    public string? InfraReason { get; set; }
}

/// <summary>
/// One deployment unit the runner executed before capture or verify. Part of
/// <see cref="CSnakesTestingResult.DeployRecords"/>.
/// </summary>
public class CSnakesDeployRecord
{
    [JsonPropertyName("run_id")]
    public string RunId { get; set; } = "";

    [JsonPropertyName("platform")]
    public string Platform { get; set; } = "";

    [JsonPropertyName("unit_id")]
    public string UnitId { get; set; } = "";

    [JsonPropertyName("artifact_path")]
    public string ArtifactPath { get; set; } = "";

    [JsonPropertyName("artifact_sha256")]
    public string ArtifactSha256 { get; set; } = "";

    [JsonPropertyName("target_location")]
    public string TargetLocation { get; set; } = "";

    /// <summary>The tool that deployed the unit (for example snow or dbt).</summary>
    [JsonPropertyName("tool")]
    public string Tool { get; set; } = "";

    /// <summary>When the unit was deployed, as the runner wrote it (ISO 8601).</summary>
    [JsonPropertyName("deployed_at")]
    public string DeployedAt { get; set; } = "";
}

/// <summary>
/// A case whose verification passed vacuously (empty baselines on both sides). Part of
/// <see cref="CSnakesTestingResult.VacuousCases"/>.
/// </summary>
public class CSnakesVacuousCase
{
    [JsonPropertyName("name")]
    public string Name { get; set; } = "";

    [JsonPropertyName("kind")]
    public VacuousKind Kind { get; set; }

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "";
}

/// <summary>A validation-integrity warning from the verify phase. Part of <see cref="CSnakesTestingResult.Warnings"/>.</summary>
public class CSnakesWarning
{
    [JsonPropertyName("code")]
    public string Code { get; set; } = "";

    [JsonPropertyName("message")]
    public string Message { get; set; } = "";
}

/// <summary>
/// One progress line the testing runner writes while it runs: a case result
/// (<c>"type": "case_result"</c>, with the procedure, its status and any error) or a line of the
/// runner's output (<c>"type": "output"</c>, with the message). Older runners omit the type and
/// send case results only.
/// </summary>
public class CSnakesTestingProgressUpdate
{
    [JsonPropertyName("type")]
    public string? Type { get; set; }

    [JsonPropertyName("procedure")]
    public string? Procedure { get; set; }

    /// <summary>PASS or the failing status.</summary>
    [JsonPropertyName("status")]
    public string? Status { get; set; }

    [JsonPropertyName("error_message")]
    public string? ErrorMessage { get; set; }

    [JsonPropertyName("message")]
    public string? Message { get; set; }
}
