/*
 * Reads the language a notebook declares from its parsed JSON and falls back to python whenever
 * none can be found. ExtractNotebookLanguage picks the lookup by notebook type. DBC archives read
 * a top-level "language" member, and every other type walks metadata, then language_info, then
 * name, as Jupyter notebooks store it. Both lookups return null when any step is missing or has
 * the wrong JSON kind, and the caller turns that null into the default. NormalizeLanguageForVNext
 * then narrows any result to sql or python.
 */
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

using System;
using System.Linq;

public static class NotebookLanguageUtils
{
    private const string PythonLanguage = "python";
    private const string SqlLanguage = "sql";
    private const string DefaultLanguage = "python";
    /// <summary>
    /// The keys keep their surrounding double quotes because they are compared with member name
    /// text as it appears in the JSON source. The comparison ignores case.
    /// </summary>
    private const string MetadataKey = "\"metadata\"";
    private const string LanguageKey = "\"language\"";
    private const string LanguageInfoKey = "\"language_info\"";
    private const string NameKey = "\"name\"";

    public static string ExtractNotebookLanguage(JsonDocument node, NotebookType notebookType)
    {
        // A root that isn't an object, or an object with no members, gives the default without any
        // further lookup.
        if (node.Element is not JsonObject rootObject || !rootObject.Members.HasValue)
        {
            return DefaultLanguage;
        }

        if (notebookType == NotebookType.DbcArchive)
        {
            var dbxLang = ExtractDbxLanguage(rootObject);
            return string.IsNullOrEmpty(dbxLang) ? DefaultLanguage : dbxLang;
        }
        else
        {
            var jupyterLang = ExtractJupyterLanguage(rootObject);
            return string.IsNullOrEmpty(jupyterLang) ? DefaultLanguage : jupyterLang;
        }
    }

    public static string NormalizeLanguageForVNext(string language)
    {
        // Matching ignores case, and a match is returned as given, so "SQL" stays "SQL". Anything
        // else, such as "scala", becomes python.
        if (!language.Equals(SqlLanguage, StringComparison.OrdinalIgnoreCase) && !language.Equals(PythonLanguage, StringComparison.OrdinalIgnoreCase))
        {
            return PythonLanguage;
        }
        return language;
    }

    /// <summary>
    /// Extracts language from Dbx format: {"language": "sql|python"}
    /// </summary>
    private static string ExtractDbxLanguage(JsonObject rootObject)
    {
        var languageMember = rootObject.Members.Value.Member
            .FirstOrDefault(m => string.Equals(m.String.Text, LanguageKey, StringComparison.OrdinalIgnoreCase));

        if (languageMember?.Element is JsonStringElement stringElement)
        {
            // The value text still carries its JSON quotes, so they are stripped here; a quoted
            // sql value yields sql.
            return stringElement.String.Text.RemoveStartAndFinalQuotes();
        }

        return null;
    }

    /// <summary>
    /// Extracts language from Jupyter format: {"metadata": {"language_info": {"name": "python|sql"}}}
    /// </summary>
    private static string ExtractJupyterLanguage(JsonObject rootObject)
    {
        var metadataMember = rootObject.Members.Value.Member
            .FirstOrDefault(m => string.Equals(m.String.Text, MetadataKey, StringComparison.OrdinalIgnoreCase));

        if (!(metadataMember?.Element is JsonObject metadataObject && metadataObject.Members.HasValue))
        {
            return null;
        }

        var languageInfoMember = metadataObject.Members.Value.Member
            .FirstOrDefault(m => string.Equals(m.String.Text, LanguageInfoKey, StringComparison.OrdinalIgnoreCase));

        if (!(languageInfoMember?.Element is JsonObject languageInfoObject && languageInfoObject.Members.HasValue))
        {
            return null;
        }

        var nameMember = languageInfoObject.Members.Value.Member
            .FirstOrDefault(m => string.Equals(m.String.Text, NameKey, StringComparison.OrdinalIgnoreCase));

        if (nameMember?.Element is JsonStringElement nameElement)
        {
            return nameElement.String.Text.RemoveStartAndFinalQuotes();
        }

        return null;
    }
}
