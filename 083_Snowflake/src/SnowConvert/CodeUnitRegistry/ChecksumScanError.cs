/*
 * Builds a checksum scan error from a JSON object whose id, field and message must all be present;
 * JSON nulls become empty strings.
 */
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

public record ChecksumScanError(
    string Id,
    string Field,
    string Message)
{
    internal static ChecksumScanError FromJson(JsonElement el) => new(
        el.GetProperty("id").GetString() ?? "",
        el.GetProperty("field").GetString() ?? "",
        el.GetProperty("message").GetString() ?? "");
}
