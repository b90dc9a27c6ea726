/*
 * Loads, from an embedded JSON resource, the object names treated as system objects for one source
 * language, keyed by search scope such as SCHEMA, DATABASE or ANY. Each scope's JSON object
 * becomes an InvalidSystemObjectsBySearch, and the two public checks ask the relevant scopes
 * whether a name matches. For a language without an entry the dictionary stays empty and both
 * checks return false.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Miberia.Snow.ScopeValidator.SystemObjectsUtils;

public class InvalidSystemObjects
{
    private const string InvalidSystemObjectsResourceName = "Miberia.Snow.ScopeValidator.SystemObjectsUtils.InvalidSystemObjects.json";
    private readonly Dictionary<string, InvalidSystemObjectsBySearch> invalidSystemObjects;
    /// <summary>
    /// This set compares names ignoring case, but the JSON lookup that follows uses the exact
    /// property name, so only a spelling that matches the resource yields entries.
    /// </summary>
    private readonly HashSet<string> systemObjectsLanguages = new(StringComparer.OrdinalIgnoreCase)
    {
        "Oracle", "Teradata", "Transact"
    };

    public InvalidSystemObjects(string language)
    {
        invalidSystemObjects = new Dictionary<string, InvalidSystemObjectsBySearch>();
        LoadJson(language);
    }

    /// <summary>
    /// Directory names are tested against three scopes, file names only against ANY.
    /// </summary>
    public bool IsInvalidSystemObjectDirectory(string objectName)
        => (invalidSystemObjects.TryGetValue("SCHEMA", out var schemaObjects) && schemaObjects.IsInvalidObject(objectName)) ||
           (invalidSystemObjects.TryGetValue("DATABASE", out var databaseObjects) && databaseObjects.IsInvalidObject(objectName)) ||
           (invalidSystemObjects.TryGetValue("ANY", out var anyObjects) && anyObjects.IsInvalidObject(objectName));

    public bool IsInvalidSystemObjectFile(string objectName)
        => invalidSystemObjects.TryGetValue("ANY", out var anyObjects) && anyObjects.IsInvalidObject(objectName);

    private void LoadJson(string language)
    {
        using var stream = typeof(InvalidSystemObjects).Assembly.GetManifestResourceStream(InvalidSystemObjectsResourceName);
        // If the resource is missing, the stream is null and this constructor throws.
        using var streamReader = new StreamReader(stream);
        var dynamicJson = (JObject)JsonConvert.DeserializeObject(streamReader.ReadToEnd());
        if (GetObjectsByLanguage(language, dynamicJson) is JObject objects)
        {
            GenerateInvalidSystemObjects(objects);
        }
    }

    private JToken GetObjectsByLanguage(string language, JObject dynamicJson)
    {
        if (!systemObjectsLanguages.Contains(language))
            return null;
        return dynamicJson[language];
    }

    private void GenerateInvalidSystemObjects(JObject objects)
    {
        foreach (var search in objects.Properties())
        {
            // Each scope value must be a JSON object, or the cast throws.
            var invalidSystemObjectsBySearch = CreateInvalidSystemObjectBySearch((JObject)objects[search.Name]);
            invalidSystemObjects.Add(search.Name, invalidSystemObjectsBySearch);
        }
    }

    private InvalidSystemObjectsBySearch CreateInvalidSystemObjectBySearch(JObject objects) =>
        new (objects);
}
