using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Reads M query text out of table definitions, which may hold the query in more than one JSON
/// shape.
/// </summary>
public class TblSafeMQueryReader
{
    /// <summary>
    /// Lazy initialization for the instance
    /// </summary>
    private static readonly Lazy<TblSafeMQueryReader> LazyInstance = new(() =>
    {
        return new TblSafeMQueryReader();
    });

    /// <summary>
    /// Singleton instance of the TblSafeMQueryReader
    /// </summary>
    /// <remarks>
    /// This instance is thread-safe and lazy-initialized.
    /// </remarks>
    public static TblSafeMQueryReader Instance => LazyInstance.Value;

    /// <summary>
    /// Gets the M query source text from a TBL expressions definition.
    /// Minimal reader for the TBL branch only — returns source.expression when particular structures found.
    /// </summary>
    public JsonArray? GetSafeMQuerySource(JsonNode? expressionsTableDefinition)
    {
        // Handles a table definition whose query sits in source.expression as an array of lines.
        if (expressionsTableDefinition is JsonObject jsonObject &&
            jsonObject["source"] is JsonObject sourceJsonObject &&
            sourceJsonObject["expression"] is JsonArray expressionJsonArray)
        {
            return expressionJsonArray;
        }

        // A bare array is taken to be the expression lines themselves. A string expression under
        // source falls through to null.
        if (expressionsTableDefinition is JsonArray jsonArray)
        {
            return jsonArray;
        }

        return null;
    }

    /// <summary>
    /// Normalizes an M query <see cref="JsonNode"/> (which may be a string node, an array of
    /// strings node, or null) into a single string, joining the elements of an array node with
    /// the supplied line separator.
    /// </summary>
    public static string GetMQueryText(JsonNode? expression, string lineSeparator)
    {
        if (expression is JsonArray array)
        {
            return string.Join(lineSeparator, array.Select(x => x?.ToString() ?? string.Empty));
        }

        // A string node returns its value and null returns "". Any other node returns its JSON
        // text.
        return expression?.ToString() ?? string.Empty;
    }
}
