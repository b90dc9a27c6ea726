using System;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Core;

public static class DdlUtils
{
    /// <summary>
    /// Regex gap matching any run of whitespace or block comments between the keywords of
    /// a multi-keyword SQL construct (for example <c>CREATE /* note */ SCHEMA</c>), so the
    /// anchor keywords cannot hide behind an inline comment.
    /// </summary>
    private const string KeywordGap = @"(?:\s|/\*(?:(?!\*/).)*\*/)+";

    /// <summary>
    /// Matches the <c>CREATE</c> keyword of a SCHEMA statement (optionally
    /// <c>CREATE OR REPLACE</c> or <c>CREATE OR ALTER</c>, with the optional
    /// <c>TRANSIENT</c> modifier), tolerating whitespace or block comments between the
    /// keywords.
    /// </summary>
    private static readonly Regex CreateSchemaKeywordPattern = new(
        $@"\bCREATE{KeywordGap}(?:OR{KeywordGap}(?:REPLACE|ALTER){KeywordGap})?(?:TRANSIENT{KeywordGap})?SCHEMA\b",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Recognizes the keywords that end a CREATE TABLE/VIEW header (AS query definition,
    /// FOR SQL SECURITY, WITH options) at the current position, ignoring case and
    /// requiring identifier boundaries around the keyword.
    /// </summary>
    private static readonly Regex CreateHeaderEndKeyword = new(
        @"\G(?<![\w@#$])(?:AS|FOR|WITH)(?![\w@#$])",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Strips leading whitespace, line comments and block comments from the head of a DDL statement.
    /// </summary>
    /// <param name="ddlStatement">The DDL statement to strip from.</param>
    /// <returns>The statement starting at the first significant character, or empty when the statement is all comments.</returns>
    public static string StripLeadingComments(string? ddlStatement)
    {
        if (string.IsNullOrEmpty(ddlStatement))
        {
            // Null and empty input is handed back unchanged, so a null argument comes back as null
            // despite the non-null return type.
            return ddlStatement!;
        }

        var index = 0;
        var length = ddlStatement.Length;
        // The loop alternates between skipping whitespace and skipping one comment, so any mix of
        // the two is consumed.
        while (index < length)
        {
            while (index < length && char.IsWhiteSpace(ddlStatement[index]))
            {
                index++;
            }

            if (index + 1 < length && ddlStatement[index] == '-' && ddlStatement[index + 1] == '-')
            {
                var newLine = ddlStatement.IndexOf('\n', index);
                // A line comment with no newline after it runs to the end of the text, which
                // leaves nothing.
                index = newLine < 0 ? length : newLine + 1;
            }
            else if (index + 1 < length && ddlStatement[index] == '/' && ddlStatement[index + 1] == '*')
            {
                var end = ddlStatement.IndexOf("*/", index + 2, StringComparison.Ordinal);
                // An unclosed block comment swallows the rest of the statement, so the result is
                // empty.
                index = end < 0 ? length : end + 2;
            }
            else
            {
                break;
            }
        }

        return index < length ? ddlStatement[index..] : string.Empty;
    }

    /// <summary>
    /// Extracts the first CREATE DDL statement from a definition that may begin with comments.
    /// </summary>
    /// <param name="ddlStatement">The DDL statement, possibly prefixed with comments.</param>
    /// <returns>The CREATE statement line, or null when there is no CREATE statement.</returns>
    public static string? ExtractCreateStatement(string ddlStatement)
    {
        foreach (var line in ddlStatement.Split('\n'))
        {
            var trimmed = line.TrimStart();
            // Only line comments are skipped here; a line that starts with a block comment is
            // never taken as the CREATE line.
            if (trimmed.StartsWith("--"))
            {
                continue;
            }

            if (trimmed.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase))
            {
                // The untrimmed line is returned so that the later Replace on the full definition
                // finds it verbatim.
                return line;
            }
        }

        return null;
    }

    /// <summary>
    /// Escapes single quotes so a name can be embedded in a SQL string literal.
    /// </summary>
    /// <param name="value">The value to escape.</param>
    /// <returns>The value with single quotes doubled.</returns>
    public static string EscapeLiteral(string value) => value.Replace("'", "''", StringComparison.Ordinal);

    /// <summary>
    /// Removes a leading database qualifier from the object name of the first CREATE
    /// statement in a DDL payload.
    /// </summary>
    /// <param name="objectDefinition">The full DDL of the object, typically leading comments plus the CREATE statement.</param>
    /// <param name="twoPartName">
    /// Regular expression matching a leading two-part name segment.
    /// </param>
    /// <param name="threePartName">
    /// Optional regular expression matching a leading three-part name segment; it is not
    /// applied to CREATE SCHEMA statements.
    /// </param>
    /// <returns>The DDL with the leading qualifier removed, or the original when there is no match.</returns>
    public static string StripLeadingDatabaseQualifierFromCreateStatement(
        string objectDefinition,
        Regex twoPartName,
        Regex? threePartName = null)
    {
        if (string.IsNullOrWhiteSpace(objectDefinition))
        {
            return objectDefinition;
        }

        var createLine = ExtractCreateStatement(objectDefinition);
        if (createLine == null)
        {
            return objectDefinition;
        }

        var strippedCreate = StripDatabaseQualifierFromCreateLine(createLine, twoPartName, threePartName);
        // Replace swaps every occurrence of the CREATE line, so an identical line later in the
        // payload changes too.
        return strippedCreate != createLine
            ? objectDefinition.Replace(createLine, strippedCreate)
            : objectDefinition;
    }

    /// <summary>
    /// Removes a leading <c>[db].</c> qualifier from the object name in a CREATE statement header.
    /// Only the header (everything up to the table definition, body, or AS keyword) is examined so
    /// inline references inside the body cannot be damaged.
    /// </summary>
    public static string StripDatabaseQualifierFromCreateLine(string createLine, Regex twoPartName, Regex? threePartName = null)
    {
        var headerEnd = CreateHeaderLength(createLine);
        var header = createLine[..headerEnd];
        // CREATE SCHEMA names have no third part, so only the two-part pattern applies to them;
        // otherwise the three-part pattern wins whenever it is given. Both patterns are expected
        // to capture the kept name parts in groups 2 and 3.
        var strippedHeader = threePartName != null && !CreateSchemaKeywordPattern.IsMatch(header)
            ? threePartName.Replace(header, "$2.$3", 1)
            : twoPartName.Replace(header, "$2", 1);
        // Only the header is rewritten and the body is appended untouched, so qualified names in
        // the body keep their database part.
        return strippedHeader != header ? strippedHeader + createLine[headerEnd..] : createLine;
    }

    /// <summary>
    /// Returns the length of the CREATE statement header: everything before the first keyword
    /// that ends the header (AS, FOR, WITH, a single quote, or an opening parenthesis),
    /// skipping over quoted identifiers.
    /// </summary>
    private static int CreateHeaderLength(string createLine)
    {
        for (var i = 0; i < createLine.Length; i++)
        {
            var c = createLine[i];
            // Delimited identifiers are skipped whole so that an AS, quote or parenthesis inside a
            // name does not end the header. A '[' is closed by ']'; other delimiters close on
            // themselves.
            if (c is '"' or '[' or '`')
            {
                var close = c == '[' ? ']' : c;
                var end = createLine.IndexOf(close, i + 1);
                if (end < 0)
                {
                    // An unclosed delimiter makes the whole line count as header.
                    return createLine.Length;
                }

                i = end;
                continue;
            }

            if (c == '\'' || c == '(')
            {
                return i;
            }

            // The \G anchor makes the keyword match only at i, and the lookbehind rejects a
            // keyword in the middle of a word such as "ALIAS".
            if (CreateHeaderEndKeyword.IsMatch(createLine, i))
            {
                return i;
            }
        }

        return createLine.Length;
    }
}
