/*
 * Builds a file change from a JSON object with snake_case keys path, file_type and change_type;
 * each must exist, and nulls become empty strings.
 */
using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

public record FileChange(
    string Path,
    string FileType,
    string ChangeType)
{
    internal static FileChange FromJson(JsonElement el) => new(
        el.GetProperty("path").GetString() ?? "",
        el.GetProperty("file_type").GetString() ?? "",
        el.GetProperty("change_type").GetString() ?? "");
}
