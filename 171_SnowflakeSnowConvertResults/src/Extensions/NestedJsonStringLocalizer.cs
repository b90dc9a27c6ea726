/*
 * Serves error strings from a nested JSON file by dot-joined key through the IStringLocalizer
 * interface. The file is read once, on first lookup, and only en.json under the base path is used.
 * Nested objects become keys such as "Errors.E1.Message", and only string leaves are kept. A
 * missing or unparsable file yields an empty map, so every lookup reports not found and callers
 * keep their own defaults.
 */
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;

namespace Snowflake.SnowConvert.Results.Extensions;

/// <summary>
/// IStringLocalizer that reads dot-notation keys from nested JSON localization files.
/// Flattens nested JSON into dot-notation keys for lookup.
/// </summary>
public class NestedJsonStringLocalizer : IStringLocalizer
{
    private readonly Lazy<IReadOnlyDictionary<string, string>> _localizations;

    /// <param name="basePath">Directory containing the JSON localization files (e.g., "Resources/Localization/Errors")</param>
    public NestedJsonStringLocalizer(string basePath)
    {
        // ExecutionAndPublication makes concurrent first lookups run Load only once and share its
        // result.
        _localizations = new Lazy<IReadOnlyDictionary<string, string>>(
            () => Load(basePath),
            LazyThreadSafetyMode.ExecutionAndPublication
        );
    }

    private static Dictionary<string, string> Load(string basePath)
    {
        var localizations = new Dictionary<string, string>();
        var englishPath = Path.Combine(basePath, "en.json");

        if (!File.Exists(englishPath))
        {
            return localizations;
        }

        // A parse error is swallowed, leaving the map empty instead of throwing from a lookup.
        try
        {
            var json = JObject.Parse(File.ReadAllText(englishPath));
            FlattenJson(json, string.Empty, localizations);
        }
        catch
        {
            // If we can't load localizations, we'll fall back to the default values
        }

        return localizations;
    }

    private static void FlattenJson(JToken token, string prefix, Dictionary<string, string> localizations)
    {
        switch (token)
        {
            case JObject obj:
                foreach (var property in obj.Properties())
                {
                    var newPrefix = string.IsNullOrEmpty(prefix) ? property.Name : $"{prefix}.{property.Name}";
                    FlattenJson(property.Value, newPrefix, localizations);
                }
                break;

            // Numbers, booleans, nulls and arrays are skipped, so keys pointing at them are never
            // found.
            case JValue value when value.Type == JTokenType.String:
                localizations[prefix] = value.Value<string>() ?? string.Empty;
                break;
        }
    }

    public LocalizedString this[string name]
    {
        get
        {
            if (!_localizations.Value.TryGetValue(name, out var value))
            {
                // The key itself becomes the value and is flagged as not found, which lets
                // Result.Localize fall back to its default text.
                return new LocalizedString(name, name, resourceNotFound: true);
            }

            return new LocalizedString(name, value);
        }
    }

    public LocalizedString this[string name, params object[] arguments]
    {
        get
        {
            // When the key is missing, the key text itself is formatted with the arguments, and
            // the not-found flag is carried over.
            var localizedString = this[name];
            return new LocalizedString(
                name,
                string.Format(localizedString.Value, arguments),
                localizedString.ResourceNotFound);
        }
    }

    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
    {
        return _localizations.Value.Select(kvp => new LocalizedString(kvp.Key, kvp.Value));
    }
}
