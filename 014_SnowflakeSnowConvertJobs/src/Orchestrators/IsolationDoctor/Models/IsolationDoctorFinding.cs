using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.IsolationDoctor.Models;

/// <summary>
/// One finding of the isolation doctor: its id, its severity ("Pass", "Info" or "Warn"), what it
/// found and the details.
/// </summary>
public sealed record IsolationDoctorFinding(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("severity")] string Severity,
    [property: JsonPropertyName("message")] string Message,
    [property: JsonPropertyName("detail")] string? Detail);
