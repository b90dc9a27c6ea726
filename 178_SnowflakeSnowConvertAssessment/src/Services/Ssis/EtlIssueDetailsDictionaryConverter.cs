using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Writes <c>issue_details</c> keyed by the short issue-type codes (EWI, NORVEVEX, PRF, UNKNOWN),
/// the same spelling <see cref="EtlIssue.Type"/> uses, and reads them back.
/// </summary>
internal sealed class EtlIssueDetailsDictionaryConverter
    : JsonConverter<IReadOnlyDictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>>>
{
    public override IReadOnlyDictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>> Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
        {
            return new Dictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>>();
        }

        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("issue_details must be a JSON object.");
        }

        var result = new Dictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>>();
        while (reader.Read())
        {
            if (reader.TokenType == JsonTokenType.EndObject)
            {
                return result;
            }

            if (reader.TokenType != JsonTokenType.PropertyName)
            {
                throw new JsonException("issue_details must map issue types to lists.");
            }

            var type = ParseType(reader.GetString());
            reader.Read();
            var details = JsonSerializer.Deserialize<List<EtlIssueDetail>>(ref reader, options) ?? [];
            // Two keys reading as the same type (e.g. two unknown spellings) are merged.
            result[type] = result.TryGetValue(type, out var existing)
                ? existing.Concat(details).ToList()
                : details;
        }

        throw new JsonException("issue_details ended before its closing brace.");
    }

    public override void Write(
        Utf8JsonWriter writer,
        IReadOnlyDictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>> value,
        JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        foreach (var (type, details) in value)
        {
            writer.WritePropertyName(FormatType(type));
            JsonSerializer.Serialize(writer, details, options);
        }
        writer.WriteEndObject();
    }

    private static EtlIssueType ParseType(string? value) => value switch
    {
        "EWI" => EtlIssueType.Ewi,
        "NORVEVEX" => EtlIssueType.Norvevex,
        "PRF" => EtlIssueType.Prf,
        _ => EtlIssueType.Unknown,
    };

    private static string FormatType(EtlIssueType value) => value switch
    {
        EtlIssueType.Ewi => "EWI",
        EtlIssueType.Norvevex => "NORVEVEX",
        EtlIssueType.Prf => "PRF",
        _ => "UNKNOWN",
    };
}
