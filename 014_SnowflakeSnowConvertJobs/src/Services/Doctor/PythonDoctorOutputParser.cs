/*
 * Parses the raw output of a Python doctor run into a list of checks. PythonJsonArrayScanner cuts
 * out the text from the first '[' to the last ']', and that text is deserialized into DTOs with
 * case-insensitive names. Each DTO is mapped to a DoctorCheck, and its status string is turned
 * into the enum. No array, a JSON null or malformed JSON all yield an empty list instead of an
 * exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using DoctorCheck = Snowflake.SnowConvert.Jobs.Services.Doctor.Models.DoctorCheck;
using DoctorCheckStatus = Snowflake.SnowConvert.Jobs.Services.Doctor.Models.DoctorCheckStatus;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

internal static class PythonDoctorOutputParser
{
    public static IReadOnlyList<DoctorCheck> Parse(string rawOutput)
    {
        // Null when the output is blank, has no '[', or has no ']' after it.
        var json = PythonJsonArrayScanner.Scan(rawOutput);
        if (json == null)
        {
            return System.Array.Empty<DoctorCheck>();
        }

        try
        {
            var dtos = System.Text.Json.JsonSerializer.Deserialize<PythonDoctorCheckDto[]>(json, Options);
            if (dtos == null)
            {
                return System.Array.Empty<DoctorCheck>();
            }

            // A missing section becomes an empty string, while a missing detail or suggestion
            // stays null.
            return dtos.Select(d => new DoctorCheck
            {
                Label = d.Label,
                Status = ParseStatus(d.Status),
                Detail = d.Detail,
                Suggestion = d.Suggestion,
                Section = d.Section ?? string.Empty,
            }).ToList();
        }
        catch (System.Text.Json.JsonException)
        {
            // Malformed payload is treated as "no checks".
            return System.Array.Empty<DoctorCheck>();
        }
    }

    private static readonly System.Text.Json.JsonSerializerOptions Options = new()
    {
        PropertyNameCaseInsensitive = true,
    };

    private sealed class PythonDoctorCheckDto
    {
        [System.Text.Json.Serialization.JsonPropertyName("label")]
        public string Label { get; init; } = string.Empty;

        [System.Text.Json.Serialization.JsonPropertyName("status")]
        public string Status { get; init; } = string.Empty;

        [System.Text.Json.Serialization.JsonPropertyName("detail")]
        public string? Detail { get; init; }

        [System.Text.Json.Serialization.JsonPropertyName("suggestion")]
        public string? Suggestion { get; init; }

        [System.Text.Json.Serialization.JsonPropertyName("section")]
        public string? Section { get; init; }
    }

    private static DoctorCheckStatus ParseStatus(string status)
    {
        // Lowercasing first makes "WARN" match "warn" and map to Warning; any unlisted value, such
        // as "error" or "", maps to Skipped.
        return status.ToLowerInvariant() switch
        {
            "pass" => DoctorCheckStatus.Pass,
            "fail" => DoctorCheckStatus.Fail,
            "warning" or "warn" => DoctorCheckStatus.Warning,
            _ => DoctorCheckStatus.Skipped,
        };
    }
}
