/*
 * Turns a Python workflow-config validation run's output into a result. It finds a JSON object in
 * the output and deserializes it case-insensitively. It then copies the valid flag and the errors.
 * No object, a JSON null, or malformed JSON yields null.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Services.Data;

namespace Snowflake.SnowConvert.Jobs.Services.Workflow;

internal static class PythonWorkflowConfigValidationOutputParser
{
    internal static WorkflowConfigValidationResult? Parse(string rawOutput)
    {
        var json = ExtractJsonObject(rawOutput);
        if (json == null)
        {
            return null;
        }

        try
        {
            var dto = System.Text.Json.JsonSerializer.Deserialize<PythonWorkflowConfigValidationDto>(
                json,
                Options
            );
            if (dto == null)
            {
                return null;
            }

            // A missing "errors" becomes an empty list, and a missing "valid" leaves the flag
            // false.
            return new WorkflowConfigValidationResult
            {
                Valid = dto.Valid,
                Errors = dto.Errors ?? new List<string>(),
            };
        }
        catch (System.Text.Json.JsonException)
        {
            return null;
        }
    }

    private static string? ExtractJsonObject(string rawOutput)
    {
        // Find the first line that looks like a JSON object
        foreach (var line in rawOutput.Split(
            '\n',
            System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries
        ))
        {
            // After trimming, a line must both start with '{' and end with '}'; for
            // "loading...\n{\"valid\":true}\n" the second line is returned.
            if (line.StartsWith('{') && line.EndsWith('}'))
            {
                return line;
            }
        }

        // Fall back to extracting between first { and last }
        var startIndex = rawOutput.IndexOf('{');
        var endIndex = rawOutput.LastIndexOf('}');

        // Pretty-printed JSON spread over several lines matches no single line, so this span from
        // the first '{' to the last '}' covers it.
        return startIndex >= 0 && endIndex > startIndex
            ? rawOutput[startIndex..(endIndex + 1)]
            : null;
    }

    private static readonly System.Text.Json.JsonSerializerOptions Options = new()
    {
        PropertyNameCaseInsensitive = true,
    };

    private sealed class PythonWorkflowConfigValidationDto
    {
        [System.Text.Json.Serialization.JsonPropertyName("valid")]
        public bool Valid { get; init; }

        [System.Text.Json.Serialization.JsonPropertyName("errors")]
        public List<string>? Errors { get; init; }
    }
}
