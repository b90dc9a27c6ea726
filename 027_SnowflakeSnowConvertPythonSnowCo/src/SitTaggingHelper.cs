using System.Text.RegularExpressions;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.PythonSnow.Common;

public static class SitTaggingHelper
{
    /// <summary>
    /// Doubled braces are literal braces for string.Format. {0} through {3} are major, minor, patch
    /// and language.
    /// </summary>
    private const string SmaTemplate = 
"""
{{
  "origin":"sf_sit",
  "name":"sma",
  "version":
    {{
      "major":{0},
      "minor":{1},
      "patch":{2}}},
      "attributes":{{
        "language":"{3}"
     }}
}}
""";

    /// <summary>
    /// Same layout, but the backslashes are literal in a raw string, so this tag keeps \" before
    /// every quote in its output.
    /// </summary>
    private const string ScalaTemplate =
"""
{{
  \"origin\":\"sf_sit\",
  \"name\":\"sma\",
  \"version\":
    {{
      \"major\":{0},
      \"minor\":{1},
      \"patch\":{2}}},
      \"attributes\":{{
        \"language\":\"{3}\"
     }}
}}
""";

    /// <summary>
    /// Returns the body comment for the given language and version.
    /// </summary>
    /// <param name="language">The SQL flavor in which the code was converted.</param>
    /// <param name="codeProcessorVersion">The SMA version by which the code was converted.</param>
    /// <returns>A fully deterministic string.</returns>

    public static string GetSqlTaggingComment(
        SqlFlavor language,
        System.Version codeProcessorVersion
    )
    {
        // SQL tags always use the unescaped template.
        var tagTemplate = SmaTemplate;

        // Version.Build supplies the patch number, and it is -1 when the version has only two
        // parts.
        var formattedTemplate = string.Format(
            tagTemplate,
            codeProcessorVersion.Major,
            codeProcessorVersion.Minor,
            codeProcessorVersion.Build,
            language
        );

        // All whitespace is removed, including any inside the language name. Version 2.3.4 with
        // Python gives
        // {"origin":"sf_sit","name":"sma","version":{"major":2,"minor":3,"patch":4},"attributes":{"language":"Python"}}.
        return Regex.Replace(formattedTemplate, @"\s+", string.Empty);
    }

    /// <summary>
    /// Returns the body comment for the given language and version.
    /// </summary>
    /// <param name="language">The language in which the code was converted.</param>
    /// <param name="codeProcessorVersion">The SMA version by which the code was converted.</param>
    /// <returns>A fully deterministic string.</returns>
    public static string GetSmaTaggingComment(Language language, System.Version codeProcessorVersion)
    {
        // Only Scala gets the escaped template.
        var tagTemplate = language is Language.Scala ?  ScalaTemplate : SmaTemplate;

        var formattedTemplate = string.Format(
            tagTemplate,
            codeProcessorVersion.Major,
            codeProcessorVersion.Minor,
            codeProcessorVersion.Build,
            language
        );

        return Regex.Replace(formattedTemplate, @"\s+", string.Empty);
    }

}
