namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using Miberia.AnsiSql.AST;

/// <summary>
/// Classifies written object names that resolve statically to a <c>SCHEMA.OBJECT</c> key: a
/// one-part or two-part name made of plain identifiers that does not denote a temporary object.
/// </summary>
internal static class TSqlObjectNameStaticName
{
    private const char TemporaryNamePrefix = '#';

    /// <summary>
    /// Whether the name, ignoring leading white space, starts with <c>#</c>, so it denotes a
    /// temporary object that lives only for the session.
    /// </summary>
    internal static bool IsTemporaryName(string written)
    {
        var start = 0;
        while (start < written.Length && char.IsWhiteSpace(written[start]))
        {
            start++;
        }

        // A name that is empty or all white space is not temporary.
        return start < written.Length && written[start] == TemporaryNamePrefix;
    }

    /// <summary>
    /// Recognizes a written object name that resolves statically: a non-temporary name with at
    /// most one dot outside square brackets, whose parts are plain identifiers. A one-part name
    /// takes <paramref name="defaultSchema"/> as its schema.
    /// </summary>
    /// <param name="written">The written name, as spelled in the script.</param>
    /// <param name="defaultSchema">The default schema applied to a one-part name.</param>
    /// <param name="key">
    /// The object name in upper-cased <c>SCHEMA.OBJECT</c> form, brackets stripped, or empty
    /// when the name does not resolve statically.
    /// </param>
    /// <param name="objectPart">The object part of the name, brackets stripped, or empty when the name does not resolve statically.</param>
    internal static bool TryGetKey(string written, string defaultSchema, out string key, out string objectPart)
    {
        key = string.Empty;
        objectPart = string.Empty;
        // Temporary names are rejected first, since a #table has no schema to key on.
        if (IsTemporaryName(written))
        {
            return false;
        }

        if (!TryGetNameParts(written, out var schemaPart, out objectPart))
        {
            return false;
        }

        if (schemaPart.Length == 0)
        {
            // Only a one-part name takes the default schema, which is not validated, so an empty
            // default gives a key such as ".T".
            schemaPart = defaultSchema;
        }

        // Example: "[Sales].orders" gives the key SALES.ORDERS and the object part orders.
        key = schemaPart.ToUpperInvariant() + '.' + objectPart.ToUpperInvariant();
        return true;
    }

    /// <summary>
    /// Recognizes a string literal, optionally <c>N</c>-prefixed, as the candidate denotation of
    /// an object name and yields its value.
    /// </summary>
    /// <param name="expression">The candidate object-name argument.</param>
    /// <param name="literal">The literal's value when the expression is such a literal.</param>
    internal static bool TryGetQuotedLiteral(SqlExpr? expression, out string literal)
    {
        literal = string.Empty;
        var spelling = (expression as SqlLiteralExpr)?.GetLiteral(LiteralFormat.Raw)
                       ?? (expression as SqlNLiteralExpr)?.GetLiteral(LiteralFormat.Raw)
                       ?? string.Empty;
        // Only the spelling's leading N characters are skipped, so N'x' and 'x' are accepted while
        // any other literal kind, or a non-literal, is rejected.
        if (!spelling.TrimStart('N').StartsWith('\''))
        {
            return false;
        }

        // The value form is read separately from the spelling, so the returned text carries no
        // quotes or prefix.
        literal = (expression as SqlLiteralExpr)?.GetLiteral(LiteralFormat.Unquoted)
                  ?? (expression as SqlNLiteralExpr)?.GetLiteral(LiteralFormat.Unquoted)
                  ?? string.Empty;
        return true;
    }

    /// <summary>
    /// Splits a written name into its schema and object parts on the last dot outside square
    /// brackets. A name with more than one such dot, or whose parts are not plain identifiers,
    /// is rejected.
    /// </summary>
    private static bool TryGetNameParts(string written, out string schemaPart, out string objectPart)
    {
        schemaPart = string.Empty;
        objectPart = string.Empty;

        // Only dots outside a bracket-delimited part separate the name's parts.
        int lastSegmentStart = -1, segmentDelimiters = 0;
        bool withinSegment = false;
        for (int index = 0; index < written.Length; index++)
        {
            // Brackets do not nest: the first ']' ends the bracketed run, so "[a]b].c" counts the
            // dot as a separator.
            if (written[index] == '[')
            {
                withinSegment = true;
            }
            else if (written[index] == ']')
            {
                withinSegment = false;
            }
            else if (written[index] == '.' && !withinSegment)
            {
                lastSegmentStart = index;
                segmentDelimiters++;
            }
        }

        // Three-part and longer names such as db.s.t need more than a schema and object, so they
        // do not resolve statically.
        if (segmentDelimiters > 1)
        {
            return false;
        }

        // With no separator, lastSegmentStart is -1 and the whole text becomes the tail.
        var tail = StripBrackets(written[(lastSegmentStart + 1)..]);
        if (!IsPlainName(tail))
        {
            return false;
        }

        if (segmentDelimiters > 0)
        {
            // The head is the text before the one separator; ".t" leaves an empty head, which
            // IsPlainName rejects.
            var head = StripBrackets(written[..lastSegmentStart]);
            if (!IsPlainName(head))
            {
                return false;
            }

            schemaPart = head;
        }

        objectPart = tail;
        return true;
    }

    private static string StripBrackets(string namePart)
    {
        var part = namePart.Trim();
        // Only a single bracket pair around the whole trimmed part is removed; "[a]]" keeps its
        // inner "]" and then fails IsPlainName.
        return part.Length >= 2 && part[0] == '[' && part[^1] == ']'
            ? part[1..^1]
            : part;
    }

    private static bool IsPlainName(string bareName)
    {
        // An empty part (such as the middle of "s..t") is not a plain name.
        if (bareName.Length == 0)
        {
            return false;
        }

        foreach (char symbol in bareName)
        {
            // A quote, bracket, temporary prefix, dot or white space left in a part means it is not a plain name.
            bool polluted;
            switch (symbol)
            {
                case '"':
                case '#':
                case '\'':
                case '.':
                case '[':
                case ']':
                    polluted = true;
                    break;
                default:
                    polluted = false;
                    break;
            }

            if (polluted || char.IsWhiteSpace(symbol))
            {
                return false;
            }
        }

        return true;
    }
}
