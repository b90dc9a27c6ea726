using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Core.Identifiers;

/// <summary>
/// Helpers for SQL Server identifiers: a part is delimited by brackets (a ] inside is doubled) or
/// by double quotes (a " inside is doubled), or written bare.
/// </summary>
public static class SqlServerIdentifiers
{
    private const string Part = "(?:\\[(?:[^\\]]|\\]\\])+\\]|\"(?:[^\"]|\"\")+\"|[A-Za-z_@#][A-Za-z0-9_@#$]*)";

    // Capture groups 1..3 are the name parts; DdlUtils keeps groups 2 and 3.
    private static readonly Regex TwoPartName = new($"({Part})\\.({Part})", RegexOptions.Compiled);
    private static readonly Regex ThreePartName = new($"({Part})\\.({Part})\\.({Part})", RegexOptions.Compiled);

    /// <summary>
    /// One name part in brackets: a bracketed part is kept, a double-quoted one is re-delimited,
    /// and a bare one is wrapped, e.g. <c>dbo</c> becomes <c>[dbo]</c> and <c>a]b</c> becomes <c>[a]]b]</c>.
    /// </summary>
    public static string NormalizeIdentifierPart(string part)
    {
        if (string.IsNullOrEmpty(part))
        {
            return part;
        }

        if (part.Length >= 2 && part[0] == '[' && part[^1] == ']')
        {
            return part;
        }

        var name = part.Length >= 2 && part[0] == '"' && part[^1] == '"'
            ? part[1..^1].Replace("\"\"", "\"")
            : part;
        return "[" + name.Replace("]", "]]") + "]";
    }

    /// <summary>
    /// Every part of a dotted name in brackets; dots inside brackets or quotes belong to the part.
    /// </summary>
    public static string NormalizeQualifiedName(string qualifiedName)
        => string.IsNullOrEmpty(qualifiedName)
            ? qualifiedName
            : string.Join(".", SplitParts(qualifiedName).Select(part => NormalizeIdentifierPart(part.Trim())));

    /// <summary>
    /// Drops the database part of a three-part name (db.schema.object becomes schema.object); a
    /// name with fewer parts is returned unchanged.
    /// </summary>
    public static string StripLeadingDatabaseQualifierFromObjectName(string objectName)
    {
        if (string.IsNullOrEmpty(objectName))
        {
            return objectName;
        }

        var parts = SplitParts(objectName);
        return parts.Count >= 3 ? string.Join(".", parts.Skip(1)) : objectName;
    }

    /// <summary>
    /// Drops the database part of the name in the first CREATE statement (db.schema.object becomes
    /// schema.object, and db.schema of a CREATE SCHEMA becomes schema).
    /// </summary>
    public static string StripLeadingDatabaseQualifierFromCreateStatement(string objectDefinition)
        => DdlUtils.StripLeadingDatabaseQualifierFromCreateStatement(objectDefinition, TwoPartName, ThreePartName);

    /// <summary>
    /// The dotted name with the brackets of each part taken off (a doubled ] inside becomes one),
    /// e.g. <c>[dbo].[Proc]</c> becomes <c>dbo.Proc</c>; other parts are kept as written.
    /// </summary>
    public static string RemoveBrackets(string qualifiedName)
        => string.IsNullOrEmpty(qualifiedName)
            ? qualifiedName
            : string.Join(".", SplitParts(qualifiedName).Select(part =>
            {
                var trimmed = part.Trim();
                return trimmed.Length >= 2 && trimmed[0] == '[' && trimmed[^1] == ']'
                    ? trimmed[1..^1].Replace("]]", "]")
                    : trimmed;
            }));

    internal static List<string> SplitParts(string name)
    {
        var parts = new List<string>();
        var start = 0;
        char? closing = null;
        for (var index = 0; index < name.Length; index++)
        {
            var c = name[index];
            if (closing is null)
            {
                if (c == '[')
                {
                    closing = ']';
                }
                else if (c == '"')
                {
                    closing = '"';
                }
                else if (c == '.')
                {
                    parts.Add(name[start..index]);
                    start = index + 1;
                }
            }
            else if (c == closing)
            {
                // A doubled delimiter stays inside the part.
                if (index + 1 < name.Length && name[index + 1] == closing)
                {
                    index++;
                }
                else
                {
                    closing = null;
                }
            }
        }

        parts.Add(name[start..]);
        return parts;
    }
}
