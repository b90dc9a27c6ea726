/*
 * Holds, for one search scope, name lists grouped by match operator, and answers whether an object
 * name falls under either the exact list or the substring list.
 */
using Newtonsoft.Json.Linq;

namespace Miberia.Snow.ScopeValidator.SystemObjectsUtils;

public partial class InvalidSystemObjectsBySearch
{
    private Dictionary<string, HashSet<string>> invalidSystemObjectsByType;
    
    public InvalidSystemObjectsBySearch(JObject objects)
    {
       invalidSystemObjectsByType = new Dictionary<string, HashSet<string>>();
       GenerateInvalidSystemObjectsByType(objects);
    }

    /// <summary>
    /// LIKE entries match anywhere in the name, ignoring case: "SYS" matches "mysys_log".
    /// </summary>
    public bool IsInvalidObject(string objectName) =>
        (invalidSystemObjectsByType.TryGetValue("EQUAL", out var equalOperatorValues) && equalOperatorValues.Contains(objectName)) ||
        (invalidSystemObjectsByType.TryGetValue("LIKE", out var likeOperatorValues) && likeOperatorValues.Any(value => objectName.Contains(value,StringComparison.OrdinalIgnoreCase)));
}
