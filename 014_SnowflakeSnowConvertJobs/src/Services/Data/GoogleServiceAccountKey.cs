using System.Text.Json;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Cheap, stdlib-only predictor for "does this file even look like a GCP service account key?". Doesn't load the JSON
/// into a full C# object model.
/// </summary>
public static class GoogleServiceAccountKey
{
    /// <summary>
    /// Maximum key file size. GCP service-account keys are ~2.5KB; 64KB is more than enough.
    /// </summary>
    public const int MaxKeyBytes = 64 * 1024;

    public const string TypeProperty = "type";
    public const string TypeValue = "service_account";

    /// <summary>
    /// Returns true when the UTF-8 bytes parse as JSON and contain a top-level <c>"type": "service_account"</c> property.
    /// Any parse failure or shape mismatch returns false rather than throwing so the diagnostics path stays caller-agnostic.
    /// </summary>
    public static bool Matches(byte[] utf8Json) =>
        MatchesDocument(() => JsonDocument.Parse(utf8Json));

    public static bool Matches(string json) =>
        MatchesDocument(() => JsonDocument.Parse(json));

    /// <summary>
    /// Parsing is passed in as a delegate so that parse exceptions are thrown inside the try below,
    /// where one catch covers both overloads.
    /// </summary>
    private static bool MatchesDocument(System.Func<JsonDocument> parse)
    {
        try
        {
            // The document is disposed on exit, so the root element must be read and compared
            // before returning.
            using var doc = parse();
            var root = doc.RootElement;
            // Checking the kind first matters because TryGetProperty throws on a non-object root,
            // for example an array. The string comparison is ordinal and case-sensitive.
            return root.ValueKind == JsonValueKind.Object
                && root.TryGetProperty(TypeProperty, out var typeElem)
                && typeElem.ValueKind == JsonValueKind.String
                && typeElem.GetString() == TypeValue;
        }
        catch (JsonException)
        {
            return false;
        }
    }
}
