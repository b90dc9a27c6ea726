// Added: the rest of the partial class InvalidSystemObjectsBySearch (its constructor calls
// GenerateInvalidSystemObjectsByType, which the first commit does not hold); written from its caller
// and from how IsInvalidObject reads the sets.
using Newtonsoft.Json.Linq;

namespace Miberia.Snow.ScopeValidator.SystemObjectsUtils;

public partial class InvalidSystemObjectsBySearch
{
    /// <summary>
    /// Reads the names of one search kind, grouped by match operator ({"EQUAL": [...], "LIKE": [...]}),
    /// into one set per operator. A value that is not a list of names is skipped.
    /// </summary>
    private void GenerateInvalidSystemObjectsByType(JObject objects)
    {
        foreach (var property in objects.Properties())
        {
            if (property.Value is not JArray names)
            {
                continue;
            }

            if (!invalidSystemObjectsByType.TryGetValue(property.Name, out var set))
            {
                set = new HashSet<string>();
                invalidSystemObjectsByType.Add(property.Name, set);
            }

            foreach (var name in names.Values<string>())
            {
                if (!string.IsNullOrEmpty(name))
                {
                    set.Add(name);
                }
            }
        }
    }
}
