using System.Text;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Helper;

public static class CharacterEscapeHelper
{
    /// <summary>
    /// The ampersand must be replaced first; otherwise the ampersands added by later replacements
    /// would be escaped again, turning "&lt;" into "&amp;amp;lt;".
    /// </summary>
    private static readonly IEnumerable<(string toReplace, string replacement)> CharactersToEscapeCollection = new[]
    {
        ("&", "&amp;"),
        ("\"", "&quot;"),
        ("'", "&apos;"),
        ("<", "&lt;"),
        (">", "&gt;")
    };
        
    public static string Escape(string value)
    {
        var stringBuilder = new StringBuilder(value);
        foreach (var (toReplace, replacement) in CharactersToEscapeCollection)
        {
            /* We're not using RegEx in this case by two reasons:
             * 1. This method needs to be lightweight 
             * 2. The values to escape are plain characters (not groups or wildcards), the replacement here will be the same as using RegEx.
             */
            stringBuilder.Replace(toReplace, replacement);
        }

        return stringBuilder.ToString();
    }
}
