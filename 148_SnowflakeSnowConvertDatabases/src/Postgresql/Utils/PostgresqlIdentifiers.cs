using Snowflake.SnowConvert.Databases.Core.Identifiers;

namespace Snowflake.SnowConvert.Databases.Postgresql.Utils;

/// <summary>
/// Helpers for PostgreSQL identifiers: double quotes delimit a name (a quote inside is doubled)
/// and unquoted names fold to lower case.
/// </summary>
public static class PostgresqlIdentifiers
{
    /// <summary>
    /// The parts of the dotted name at the head of <paramref name="text"/>, as written (quoted
    /// parts keep their quotes).
    /// </summary>
    public static List<string> GetIdentifierParts(string text) => QuotedIdentifierParts.Read(text);

    /// <summary>
    /// Removes one level of double quotes (and undoes doubled quotes); null, empty and bare parts
    /// are returned as they are.
    /// </summary>
    public static string UnquoteIdentifierPart(string part)
        => string.IsNullOrEmpty(part) ? part : QuotedIdentifierParts.Unquote(part);

    /// <summary>
    /// A part ready to write in SQL: kept when already quoted, bare when PostgreSQL reads the bare
    /// form back as the same name, quoted otherwise.
    /// </summary>
    public static string NormalizeIdentifierPart(string part)
    {
        if (string.IsNullOrEmpty(part) || QuotedIdentifierParts.IsQuoted(part))
        {
            return part;
        }

        return QuotedIdentifierParts.IsPlainLowerCase(part) ? part : QuotedIdentifierParts.Quote(part);
    }
}
