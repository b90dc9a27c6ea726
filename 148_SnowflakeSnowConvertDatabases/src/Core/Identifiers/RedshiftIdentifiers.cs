using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Core.Identifiers;

/// <summary>
/// Helpers for Redshift identifiers: double quotes delimit a name (a quote inside is doubled) and
/// unquoted names fold to lower case.
/// </summary>
public static class RedshiftIdentifiers
{
    private const string Part = "(?:\"(?:[^\"]|\"\")*\"|[A-Za-z_][A-Za-z0-9_$]*)";

    // Capture groups 1..3 are the name parts; DdlUtils keeps groups 2 and 3.
    private static readonly Regex TwoPartName = new($"({Part})\\.({Part})", RegexOptions.Compiled);
    private static readonly Regex ThreePartName = new($"({Part})\\.({Part})\\.({Part})", RegexOptions.Compiled);

    /// <summary>
    /// The parts of the dotted name at the head of <paramref name="text"/>, as written (quoted
    /// parts keep their quotes); the name ends at the first character that is not part of it.
    /// </summary>
    public static List<string> GetIdentifierParts(string text) => QuotedIdentifierParts.Read(text);

    /// <summary>
    /// Removes one level of double quotes (and undoes doubled quotes); a bare part is returned as is.
    /// </summary>
    public static string UnquoteIdentifierPart(string part)
        => string.IsNullOrEmpty(part) ? part : QuotedIdentifierParts.Unquote(part);

    /// <summary>
    /// A part already in double quotes is kept; any other is quoted so it is read case-sensitively.
    /// </summary>
    public static string QuoteIdentifierPart(string part)
        => QuotedIdentifierParts.IsQuoted(part) ? part : QuotedIdentifierParts.Quote(part);

    /// <summary>
    /// A catalog (stored) name in double quotes, e.g. <c>My Table</c> becomes <c>"My Table"</c>.
    /// </summary>
    public static string QuoteCatalogName(string name) => QuotedIdentifierParts.Quote(name);

    /// <summary>
    /// A catalog name as SQL writes it: bare when the engine would read the bare form back as the
    /// same name (lower case, plain characters), otherwise quoted.
    /// </summary>
    public static string WriteCatalogName(string name)
        => QuotedIdentifierParts.IsPlainLowerCase(name) ? name : QuoteCatalogName(name);

    /// <summary>
    /// Drops the database part of the name in the first CREATE statement (db.schema.object becomes
    /// schema.object, and db.schema of a CREATE SCHEMA becomes schema).
    /// </summary>
    public static string StripLeadingDatabaseQualifierFromCreateStatement(string objectDefinition)
        => DdlUtils.StripLeadingDatabaseQualifierFromCreateStatement(objectDefinition, TwoPartName, ThreePartName);
}
