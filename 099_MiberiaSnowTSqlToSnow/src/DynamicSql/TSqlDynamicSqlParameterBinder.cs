/*
 * Flattens a dynamic SQL expression into segments and removes the outer quotes from each
 * single-quoted literal. It then scans that text with a small lexer, replaces ':' or '@'
 * references with the matching declared names, and re-escapes and copies only the literals whose
 * text changed. Bind drives the flow, calling TryUnquote, BindStatement and TryMatchDeclaration
 * for each segment. One LexicalState value is passed by ref through every BindStatement call, so a
 * string or comment opened in one literal is still open in the next. The original expression comes
 * back unchanged when any literal has an unpaired quote or when no literal changed.
 */
using System.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.Common.DynamicSql.Tree;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

// Rewrites the parameter references (prefixed with ':' or '@') found in the
// executable text of the string-literal segments of a dynamic SQL expression
// to the declared parameter names. Text inside strings, quoted identifiers and
// comments is left untouched; the lexical state carries across segments.
public static class TSqlDynamicSqlParameterBinder
{
    const char Quote = '\'', DoubleQuote = '"', Colon = ':', At = '@';

    static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// References are replaced only in Executable; each other state is entered at its opening
    /// delimiter and left at its closing one.
    /// </summary>
    enum LexicalState
    {
        Executable,
        String,
        QuotedIdentifier,
        LineComment,
        BlockComment,
    }

    /// <summary>
    /// When two declarations differ only in letter case, the first one in the list wins, because
    /// matching ignores case.
    /// </summary>
    public static SqlExpr Bind(
        SqlExpr expression,
        IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> declarations,
        ICopyTrackerTokenSource trackerTokenSource)
    {
        var flat = new List<SqlExpr>();
        TSqlDynamicSqlTextLiteralEncoder.Flatten(expression, flat);
        // Set once per call and never reset between segments, which is what carries the lexical
        // state across concatenated literals.
        var state = LexicalState.Executable;
        var changed = false;
        var bound = new List<SqlExpr>(flat.Count);
        foreach (var segment in flat)
        {
            // Segments that are not text of at least two characters wrapped in single quotes go
            // through as they are.
            if (segment is not SqlLiteralExpr { Literal.Text: { Length: >= 2 } text } literalSegment
                || text[0] != Quote || text[^1] != Quote)
            {
                bound.Add(segment); continue;
            }
            // An unpaired quote means the body is not one plain string, so binding gives up for
            // the whole expression and discards any segments already rewritten.
            if (!TryUnquote(text[1..^1], out var statement))
            {
                return expression;
            }
            var boundStatement = BindStatement(statement, declarations, ref state);
            // Unchanged text keeps the original node, so no copy or tracker token is made.
            if (string.Equals(boundStatement, statement, StringComparison.Ordinal))
            {
                bound.Add(segment); continue;
            }
            // Quotes are doubled again because TryUnquote collapsed them; for example, with
            // declaration @p, the text WHERE x = :p becomes WHERE x = @p.
            bound.Add(literalSegment.Copy(
                Sql.NlString(boundStatement.Replace("'", "''", StringComparison.Ordinal)),
                trackerTokenSource));
            changed = true;
        }
        return changed
            ? TSqlDynamicSqlTextLiteralEncoder.Rebuild(expression, bound, trackerTokenSource)
            : expression;
    }

    /// <summary>
    /// Turns each doubled quote into one quote, so O''Brien becomes O'Brien; a lone quote,
    /// including one in the last position, fails and returns the body unchanged.
    /// </summary>
    static bool TryUnquote(string body, out string statement)
    {
        var builder = new StringBuilder(body.Length);
        for (var i = 0; i < body.Length; i++)
        {
            if (body[i] == Quote)
            {
                if (i + 1 >= body.Length || body[i + 1] != Quote)
                {
                    statement = body; return false;
                }
                i++;
            }
            builder.Append(body[i]);
        }
        statement = builder.ToString();
        return true;
    }

    /// <summary>
    /// Output equals input except for the replaced references, because every delimiter passes
    /// through the shared append at the bottom of the loop.
    /// </summary>
    static string BindStatement(
        string statement,
        IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> declarations,
        ref LexicalState state)
    {
        var output = new StringBuilder(statement.Length);
        var index = 0;
        while (index < statement.Length)
        {
            var character = statement[index];
            var next = index + 1 < statement.Length ? statement[index + 1] : '\0';
            switch (state)
            {
                case LexicalState.Executable:
                    if (character == Quote) { state = LexicalState.String; break; }
                    if (character == DoubleQuote) { state = LexicalState.QuotedIdentifier; break; }
                    if (character == '-' && next == '-') { state = LexicalState.LineComment; break; }
                    if (character == '/' && next == '*') { state = LexicalState.BlockComment; break; }
                    // The prefix and the name are replaced by the declared name, which keeps its
                    // own prefix; :id with declaration @ID yields @ID, and index skips past the
                    // name so it is not copied again.
                    if ((character == Colon || character == At)
                        && IsReferenceStart(statement, index)
                        && TryMatchDeclaration(statement, index + 1, declarations, out var declaredIndex, out var end))
                    {
                        output.Append(declarations[declaredIndex].Name);
                        index = end;
                        continue;
                    }
                    break;

                case LexicalState.String:
                    // A doubled quote is an escaped quote and is consumed as a pair, so the second
                    // one does not close the string.
                    if (character == Quote && next == Quote)
                    {
                        output.Append(character).Append(next);
                        index += 2;
                        continue;
                    }
                    if (character == Quote) { state = LexicalState.Executable; }
                    break;

                case LexicalState.QuotedIdentifier:
                    if (character == DoubleQuote && next == DoubleQuote)
                    {
                        output.Append(character).Append(next);
                        index += 2;
                        continue;
                    }
                    if (character == DoubleQuote) { state = LexicalState.Executable; }
                    break;

                case LexicalState.LineComment:
                    // Either CR or LF ends the comment, and the newline itself is still copied.
                    if (character == '\n' || character == '\r') { state = LexicalState.Executable; }
                    break;

                case LexicalState.BlockComment:
                    if (character == '*' && next == '/')
                    {
                        state = LexicalState.Executable;
                        output.Append(character).Append(next);
                        index += 2;
                        continue;
                    }
                    break;
            }
            output.Append(character);
            index++;
        }
        return output.ToString();
    }

    // A parameter reference starts at the beginning of the text or after a
    // character that is neither part of a name nor a colon.
    static bool IsReferenceStart(string statement, int index) => index == 0
        || (!DynamicSqlBlockMarker.IsNamePart(statement[index - 1]) && statement[index - 1] != Colon);

    static bool TryMatchDeclaration(
        string statement,
        int start,
        IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> declarations,
        out int declared,
        out int end)
    {
        declared = -1;
        end = start;
        if (start >= statement.Length || !DynamicSqlBlockMarker.IsNameStart(statement[start]))
        {
            return false;
        }
        while (end < statement.Length && DynamicSqlBlockMarker.IsNamePart(statement[end]))
        {
            end++;
        }
        var reference = statement.AsSpan(start, end - start);
        for (var i = 0; i < declarations.Count; i++)
        {
            // The declared name may carry '@'; the reference is matched without its prefix.
            if (reference.Equals(declarations[i].Name.AsSpan().TrimStart(At), StringComparison.OrdinalIgnoreCase))
            {
                declared = i; return true;
            }
        }
        return false;
    }
}
