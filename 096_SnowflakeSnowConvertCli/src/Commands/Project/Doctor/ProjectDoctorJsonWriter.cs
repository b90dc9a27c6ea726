/*
 * Maps ProjectDoctorData onto private DTO records and serializes them as indented JSON. The output
 * holds the findings list, a count for each severity and the failure flag, and each count is
 * computed by scanning the findings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Serializes doctor findings to JSON with an explicit contract.
/// </summary>
public static class ProjectDoctorJsonWriter
{
    /// <summary>
    /// The explicit JsonPropertyName attributes on the DTOs fix every key, so the snake-case policy
    /// does not decide the names. WhenWritingNull leaves out detail for any finding whose Detail is
    /// null.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    public static string Serialize(ProjectDoctorData data)
    {
        var dto = new DoctorJsonDto(
            data.JsonSchemaVersion,
            data.Findings.Select(f => new FindingJsonDto(f.Id, f.Severity.ToString(), f.Message, f.Detail)).ToList(),
            data.CountBySeverity(DoctorSeverity.Pass),
            data.CountBySeverity(DoctorSeverity.Info),
            data.CountBySeverity(DoctorSeverity.Warn),
            data.CountBySeverity(DoctorSeverity.Fail),
            data.HasFailure);

        return JsonSerializer.Serialize(dto, Options);
    }

    private sealed record DoctorJsonDto(
        [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
        [property: JsonPropertyName("findings")] IReadOnlyList<FindingJsonDto> Findings,
        [property: JsonPropertyName("pass_count")] int PassCount,
        [property: JsonPropertyName("info_count")] int InfoCount,
        [property: JsonPropertyName("warn_count")] int WarnCount,
        [property: JsonPropertyName("fail_count")] int FailCount,
        [property: JsonPropertyName("has_failure")] bool HasFailure);

    private sealed record FindingJsonDto(
        [property: JsonPropertyName("id")] string Id,
        [property: JsonPropertyName("severity")] string Severity,
        [property: JsonPropertyName("message")] string Message,
        [property: JsonPropertyName("detail")] string? Detail);
}
