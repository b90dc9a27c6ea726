using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

public sealed record ValidationReport(
    int Total,
    int Valid,
    int UnchangedNoValidation,
    int ChangedNeedsRestamp,
    int Unavailable,
    int Skipped,
    string[] ChangedNeedsRestampIds,
    string[] UnavailableIds)
{
    public static ValidationReport FromJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        return FromJson(doc.RootElement);
    }

    /// <summary>
    /// The six counts are required and must be integers, otherwise GetProperty or GetInt32 throws.
    /// The two id lists are optional and read as empty when absent.
    /// </summary>
    internal static ValidationReport FromJson(JsonElement el)
    {
        return new ValidationReport(
            el.GetProperty("total").GetInt32(),
            el.GetProperty("valid").GetInt32(),
            el.GetProperty("unchangedNoValidation").GetInt32(),
            el.GetProperty("changedNeedsRestamp").GetInt32(),
            el.GetProperty("unavailable").GetInt32(),
            el.GetProperty("skipped").GetInt32(),
            ReadStringArray(el, "changedNeedsRestampIds"),
            ReadStringArray(el, "unavailableIds"));
    }

    /// <summary>
    /// A null entry becomes an empty string, so the result keeps the JSON array's length.
    /// </summary>
    private static string[] ReadStringArray(JsonElement el, string propertyName)
    {
        return el.TryGetProperty(propertyName, out var prop)
            ? prop.EnumerateArray().Select(e => e.GetString() ?? "").ToArray()
            : [];
    }
}

/// <summary>
/// Report emitted by <see cref="Registry.ValidateChecksum"/>: a single code
/// unit revalidated with <c>ValidateUnit</c>. The validation counts live in
/// the nested <see cref="Report"/>, which shares the exact JSON shape of
/// <see cref="ValidationReport"/> (total, valid, unchangedNoValidation, ...).
/// It is the per-id analogue of the whole-registry <see cref="ValidationReport"/>.
/// </summary>
public sealed record ChecksumValidationReport(
    string Id,
    ValidationReport Report)
{
    public static ChecksumValidationReport FromJson(string json)
    {
        // Both "id" and "report" must be present, and a null id becomes an empty string.
        using var doc = JsonDocument.Parse(json);
        return new ChecksumValidationReport(
            doc.RootElement.GetProperty("id").GetString() ?? "",
            ValidationReport.FromJson(doc.RootElement.GetProperty("report")));
    }
}
