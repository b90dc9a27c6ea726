using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

public sealed record SourceCodeChanges(FileChange[] Changes)
{
    /// <summary>
    /// Expects a root JSON array whose items each carry path, file_type and change_type. A missing
    /// key throws KeyNotFoundException.
    /// </summary>
    public static SourceCodeChanges FromJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        var arr = doc.RootElement.EnumerateArray()
            .Select(el => new FileChange(
                el.GetProperty("path").GetString()!,
                el.GetProperty("file_type").GetString()!,
                el.GetProperty("change_type").GetString()!))
            .ToArray();
        return new SourceCodeChanges(arr);
    }
}

public record FileChange(
    string Path,
    string FileType,
    string ChangeType)
{
    /// <summary>
    /// Unlike FromJson above, a JSON null here becomes an empty string.
    /// </summary>
    internal static FileChange FromJson(JsonElement el) => new(
        el.GetProperty("path").GetString() ?? "",
        el.GetProperty("file_type").GetString() ?? "",
        el.GetProperty("change_type").GetString() ?? "");
}
