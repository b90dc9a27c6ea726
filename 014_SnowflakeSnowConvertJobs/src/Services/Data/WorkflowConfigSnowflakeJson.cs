/*
 * Turns a JSON or YAML config file into one compact JSON string, parses config content into a
 * WorkflowConfigDto subtype, and splits stored error text back into lines. TryConvertFromFile
 * chooses a parser by file extension and, in the migration flow, removes a top-level
 * sourcePlatform key. Every failure it returns carries one code chosen by flow, with details
 * placed under the "errors" context key as entries each starting with a newline, two spaces and a
 * dash. ParseErrorLines takes that same layout apart, so the two must keep the format in step.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;

using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>Reads and deserializes user-facing config files (JSON or YAML) into <see cref="WorkflowConfigDto"/>.</summary>
internal static class WorkflowConfigSnowflakeJson
{
    /// <summary>
    /// The leading newline and dash match the entry layout that ParseErrorLines splits and trims.
    /// </summary>
    private const string EmptyOrUnparsableError = "\n  - Configuration file is empty or could not be parsed";

    internal static Result<string> TryConvertFromFile(string configPath, WorkflowConfigValidationFlow flow)
    {
        // A null, blank or missing path gives the same not-found entry in each case.
        if (string.IsNullOrWhiteSpace(configPath) || !File.Exists(configPath))
        {
            return Result<string>.Failure(
                ConfigFileInvalidSchemaError(flow),
                ("errors", "\n  - Configuration file not found"));
        }

        var raw = File.ReadAllText(configPath);

        if (string.IsNullOrWhiteSpace(raw))
        {
            return Result<string>.Failure(
                ConfigFileInvalidSchemaError(flow),
                ("errors", EmptyOrUnparsableError));
        }

        try
        {
            // The choice rests only on the extension. Only .json, in any letter case, goes to
            // Newtonsoft; every other extension, or none at all, is read as YAML.
            if (IsJsonPath(configPath))
            {
                // Parsing to an untyped token and re-serializing below yields minified JSON. A
                // null result is reported the same way as an empty file.
                var parsed = Newtonsoft.Json.JsonConvert.DeserializeObject(raw);
                if (parsed is null)
                {
                    return Result<string>.Failure(
                        ConfigFileInvalidSchemaError(flow),
                        ("errors", EmptyOrUnparsableError));
                }

                // Only a top-level object loses sourcePlatform; arrays or scalars pass through
                // unchanged, and in other flows the key is kept.
                if (flow == WorkflowConfigValidationFlow.Migration && parsed is Newtonsoft.Json.Linq.JObject sanitizedJson)
                {
                    sanitizedJson.Remove("sourcePlatform");
                }

                return Result<string>.Success(Newtonsoft.Json.JsonConvert.SerializeObject(parsed));
            }

            var document = YamlJsonDocument.Read(raw);
            // A null result, or a YAML document whose value is null, counts as empty.
            if (document is null || document.Type == Newtonsoft.Json.Linq.JTokenType.Null)
            {
                return Result<string>.Failure(
                    ConfigFileInvalidSchemaError(flow),
                    ("errors", EmptyOrUnparsableError));
            }

            if (flow == WorkflowConfigValidationFlow.Migration && document is Newtonsoft.Json.Linq.JObject sanitizedYaml)
            {
                sanitizedYaml.Remove("sourcePlatform");
            }

            // Formatting.None gives the same compact single-line JSON as the JSON branch.
            return Result<string>.Success(document.ToString(Newtonsoft.Json.Formatting.None));
        }
        catch (YamlDotNet.Core.YamlException yamlEx)
        {
            // The inner exception's message is used when there is one; otherwise the YAML
            // exception's own message is used.
            var nested = yamlEx.InnerException?.Message ?? yamlEx.Message;
            return Result<string>.Failure(
                ConfigFileInvalidSchemaError(flow),
                ("errors", "\n  - " + nested));
        }
        catch (Newtonsoft.Json.JsonException jsonEx)
        {
            return Result<string>.Failure(
                ConfigFileInvalidSchemaError(flow),
                ("errors", "\n  - " + jsonEx.Message));
        }
    }

    internal static T? Parse<T>(string configContent)
        where T : WorkflowConfigDto
    {
        var document = YamlJsonDocument.Read(configContent);
        // Returns default unless the content has an object at the top level, so a list or scalar
        // document gives null without YamlDotNet being called.
        if (document is not Newtonsoft.Json.Linq.JObject)
        {
            return default;
        }

        // YamlDotNet reads the original text, not the JObject. With the camelCase convention a key
        // like fooBar binds to a FooBar property, and keys with no matching property are skipped
        // rather than raising an error.
        var dto = new YamlDotNet.Serialization.DeserializerBuilder()
            .WithNamingConvention(YamlDotNet.Serialization.NamingConventions.CamelCaseNamingConvention.Instance)
            .IgnoreUnmatchedProperties()
            .Build()
            .Deserialize<T>(configContent);

        if (dto is not null)
        {
            // The object from the first read is attached, so the caller has the raw document
            // alongside the typed one.
            dto.SourceDocument = document as Newtonsoft.Json.Linq.JObject;
        }

        return dto;
    }

    internal static IReadOnlyList<string> ParseErrorLines(Error error)
    {
        // Example: an errors value of "\n  - Configuration file not found" splits into one entry,
        // which is trimmed of the dash and spaces to "Configuration file not found".
        if (error.Context.TryGetValue("errors", out var block) && block is string errorsText && !string.IsNullOrWhiteSpace(errorsText))
        {
            return errorsText
                .Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(line => line.TrimStart('-', ' '))
                .Where(line => line.Length > 0)
                .ToList();
        }

        // When there is no non-blank string under errors, the error's message becomes the only
        // line.
        return [error.Message];
    }

    private static bool IsJsonPath(string configPath) =>
        Path.GetExtension(configPath).Equals(".json", StringComparison.OrdinalIgnoreCase);

    private static string ConfigFileInvalidSchemaError(WorkflowConfigValidationFlow flow) => flow switch
    {
        WorkflowConfigValidationFlow.Migration => "DMG0006",
        _ => "CDV0004"
    };
}
