/*
 * Turns TestDoctorData into private records whose JsonPropertyName attributes fix the snake_case
 * keys, so a System.Text.Json serializer emits the shape documented below. BuildResult copies each
 * finding as it is and works out the four severity counts and the failure flag from the same data.
 */
namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

/// <summary>
/// Writes the <c>--json</c> / non-interactive representation of TestDoctorData.
/// Shape: { "json_schema_version": 1, "findings": [{ "id", "severity", "message", "detail" }],
/// "pass_count", "info_count", "warn_count", "fail_count", "has_failure" }.
/// </summary>
public static class TestDoctorJsonWriter
{
    /// <summary>
    /// Severity is written as the enum member name through ToString (for example "Fail"), not as a
    /// number. Each count makes a full pass over Findings, and HasFailure stops at the first Fail.
    /// The result is typed as object, so the private record type stays out of the public signature.
    /// </summary>
    public static object BuildResult(TestDoctorData data) =>
        new DoctorJsonDto(
            data.JsonSchemaVersion,
            data.Findings.Select(f => new FindingJsonDto(f.Id, f.Severity.ToString(), f.Message, f.Detail)).ToList(),
            PassCount: data.CountBySeverity(Project.Doctor.DoctorSeverity.Pass),
            InfoCount: data.CountBySeverity(Project.Doctor.DoctorSeverity.Info),
            WarnCount: data.CountBySeverity(Project.Doctor.DoctorSeverity.Warn),
            FailCount: data.CountBySeverity(Project.Doctor.DoctorSeverity.Fail),
            HasFailure: data.HasFailure);

    /// <summary>
    /// The count and flag fields are nullable, but BuildResult always supplies a value for each of
    /// them.
    /// </summary>
    private sealed record DoctorJsonDto(
        [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
        [property: JsonPropertyName("findings")] IReadOnlyList<FindingJsonDto> Findings,
        [property: JsonPropertyName("pass_count")] int? PassCount,
        [property: JsonPropertyName("info_count")] int? InfoCount,
        [property: JsonPropertyName("warn_count")] int? WarnCount,
        [property: JsonPropertyName("fail_count")] int? FailCount,
        [property: JsonPropertyName("has_failure")] bool? HasFailure);

    /// <summary>
    /// Detail may be null, and System.Text.Json writes a null Detail as JSON null under default
    /// options.
    /// </summary>
    private sealed record FindingJsonDto(
        [property: JsonPropertyName("id")] string Id,
        [property: JsonPropertyName("severity")] string Severity,
        [property: JsonPropertyName("message")] string Message,
        [property: JsonPropertyName("detail")] string? Detail);
}
