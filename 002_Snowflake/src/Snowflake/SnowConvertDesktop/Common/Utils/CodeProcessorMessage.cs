using System.Text.Json.Serialization;

namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// One message on the code processor pipe: a tag naming the request or response (see
/// <see cref="PipeMessage"/>) and an optional payload. The payload is written as JSON of its
/// runtime type and arrives on the other side as a JsonElement.
/// </summary>
public class CodeProcessorMessage
{
    [JsonConstructor]
    public CodeProcessorMessage(string tag, object? payload = null)
    {
        Tag = tag;
        Payload = payload;
    }

    public string Tag { get; set; }

    public object? Payload { get; set; }

    public override string ToString() => Tag;
}
