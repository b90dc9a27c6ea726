using System.Text.Json;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

/// <summary>
/// Reads one stdout line of the Rust engine as a protocol message.
/// </summary>
internal static class RustMessageParser
{
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        // The engine writes the "type" member where its serializer puts it, not necessarily first.
        AllowOutOfOrderMetadataProperties = true,
    };

    /// <summary>
    /// True when the line is a JSON object naming a known message; any other line (text, unknown
    /// message types, broken JSON) is not a message.
    /// </summary>
    internal static bool TryParse(string? line, out RustMessage message)
    {
        message = null!;
        var text = line?.Trim();
        if (string.IsNullOrEmpty(text) || text[0] != '{')
        {
            return false;
        }

        try
        {
            var parsed = JsonSerializer.Deserialize<RustMessage>(text, Options);
            if (parsed is null)
            {
                return false;
            }
            message = parsed;
            return true;
        }
        catch (Exception exception) when (exception is JsonException or NotSupportedException)
        {
            return false;
        }
    }
}
