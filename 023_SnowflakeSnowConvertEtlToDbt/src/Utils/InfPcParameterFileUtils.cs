using System.Linq;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Utility methods for working with PowerCenter (INF) parameter file references.
/// Keeps all logic that normalises the parameter filename attribute in a single place.
/// </summary>
public static class InfPcParameterFileUtils
{
    /// <summary>
    /// Extracts and normalises a parameter filename from a raw path value that may
    /// use Windows backslashes or the XML entity &amp;#x5c; as path separators.
    ///
    /// Examples:
    ///   "pc_set_etl_date1.pb&#x5c;pc_set_etl_date1.txt" → "pc_set_etl_date1.txt"
    ///   "scheduler_params.pb\scheduler_params.txt"       → "scheduler_params.txt"
    ///   "plain_name.txt"                                  → "plain_name.txt"
    ///   ""                                                → null
    /// </summary>
    public static string? ExtractParameterFilename(string? parameterFilePath)
    {
        if (string.IsNullOrWhiteSpace(parameterFilePath))
        {
            return null;
        }

        // Decoding the entity first lets both separator forms become '/', so GetFileName splits
        // the same way on any OS; "a.pb&#x5c;b.txt" becomes "a.pb/b.txt" and then "b.txt".
        string normalized = parameterFilePath.Replace("&#x5c;", "\\").Replace('\\', '/');
        string? fileName = System.IO.Path.GetFileName(normalized);
        // A path ending in a separator, such as "dir\", has no file name, so this returns an empty
        // string rather than null; callers can tell "absent" apart from "present but nameless".
        return !string.IsNullOrEmpty(fileName) ? fileName : string.Empty;
    }

    /// <summary>
    /// Reads the raw "Parameter Filename" attribute from an attribute collection and
    /// returns it, or null if not present.
    /// </summary>
    public static string? ExtractParameterFileAttribute(
        System.Collections.Generic.IEnumerable<InfPcAttribute> attributes
    )
    {
        // The attribute name is matched ignoring case, and the first match wins when the name
        // occurs more than once.
        var attr = attributes.FirstOrDefault(a =>
            string.Equals(a.Name.Value.AsString(), "Parameter Filename",
                          System.StringComparison.OrdinalIgnoreCase)
        );

        var raw = attr?.Value.Value.AsString();
        // A whitespace-only value counts as absent, just like a missing attribute.
        return !string.IsNullOrWhiteSpace(raw) ? raw : null;
    }
}
