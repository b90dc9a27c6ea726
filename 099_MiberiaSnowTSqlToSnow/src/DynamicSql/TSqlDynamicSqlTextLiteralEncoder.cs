/*
 * Re-spells string literals in a concatenated dynamic SQL expression, doubling quotes and,
 * depending on lexical position, backslashes. Flatten splits the expression into its concatenation
 * leaves. Each single-quoted literal body is then unescaped, scanned by a small lexer whose state
 * carries from one literal piece to the next, and re-escaped. Spliced host parameters that fall
 * inside an inner string can be wrapped in REPLACE. Rebuild puts the leaves back into the original
 * concatenation shape, copying only nodes whose children changed, and EncodeExecutedString chooses
 * from the untranslated source whether backslashes outside inner strings are doubled as well.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

public static class TSqlDynamicSqlTextLiteralEncoder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const char Quote = '\'';
    private const char DoubleQuote = '"';
    private const char Backslash = '\\';
    private const char Hyphen = '-';
    private const char Slash = '/';
    private const char Asterisk = '*';
    private const char LineFeed = '\n';
    private const char CarriageReturn = '\r';
    private const char NoCharacter = '\0';
    private const string SingleBackslashBody = @"\\";
    private const string DoubledBackslashBody = @"\\\\";

    /// <summary>
    /// Public entry that doubles backslashes wherever they sit in a literal, whether inside or
    /// outside inner strings.
    /// </summary>
    public static SqlExpr Encode(
        SqlExpr expression,
        bool escapeSplicedValues,
        ICopyTrackerTokenSource trackerTokenSource)
    {
        return Encode(expression, escapeSplicedValues, true, trackerTokenSource);
    }

    public static SqlExpr EncodeExecutedString(
        SqlExpr source,
        SqlExpr converted,
        TSqlToSnowContext context)
    {
        // Identical references mean the conversion produced nothing new, so there is no literal
        // text to re-spell.
        if (ReferenceEquals(source, converted))
        {
            return converted;
        }
        var pieces = new List<SqlExpr>();
        Flatten(source, pieces);
        int spelledBackslashes = 0;
        int backslashPieces = 0;
        // The loop rereads Count on each pass, so leaves appended by flattening a
        // single-expression parenthesized piece are examined too.
        for (int index = 0; index < pieces.Count; index++)
        {
            SqlExpr piece = pieces[index];
            if (piece is SqlParenthesizedExpr { Expr.Count: 1 } wrappedPiece)
            {
                Flatten(wrappedPiece.Expr.First, pieces);
                continue;
            }
            if (!HoldsBackslash(piece))
            {
                continue;
            }
            // Counts every piece holding a backslash, plain or national literal; only plain
            // literals can also count as spelled through the decoration lookup.
            backslashPieces++;
            if (piece is SqlLiteralExpr literal && TSqlDecorations.IsBackslashSpelled(literal, context.ItemInstance))
            {
                spelledBackslashes++;
            }
        }
        // A mix of spelled and unspelled backslash pieces has no single encoding rule, so the
        // converted expression is returned as is. With none spelled, backslashes are doubled
        // everywhere; with all spelled, only those inside inner strings are doubled.
        if (spelledBackslashes > 0 && spelledBackslashes < backslashPieces)
        {
            return converted;
        }
        var routine = context.GetParents().FirstOfType<TSqlRoutineBody>(context);
        // Spliced-value escaping is on only when an enclosing routine body is found and is
        // decorated as splicing a backslash value.
        bool escapeSplicedValues = routine is not null &&
                                    TSqlDecorations.SplicesBackslashDynamicSqlValue(routine, context.ItemInstance);
        return Encode(converted, escapeSplicedValues, spelledBackslashes == 0, context);
    }

    private static SqlExpr Encode(
        SqlExpr expression,
        bool escapeSplicedValues,
        bool spellsOutsideStrings,
        ICopyTrackerTokenSource trackerTokenSource)
    {
        var pieces = new List<SqlExpr>();
        Flatten(expression, pieces);
        // State threads through the leaves in order, so a quote opened in one literal keeps the
        // following pieces inside an inner string until a later literal closes it.
        LexicalState state = LexicalState.Executable;
        var rewrite = false;
        var spelled = new List<SqlExpr>(pieces.Count);
        foreach (SqlExpr piece in pieces)
        {
            // Only literals whose text is wrapped in single quotes are re-spelled; any other piece
            // leaves the lexical state untouched.
            if (piece is SqlLiteralExpr { Literal.Text: { Length: >= 2 } text } literal &&
                text[0] == Quote &&
                text[^1] == Quote)
            {
                string body = text[1..^1];
                if (!TryEncodeBody(body, spellsOutsideStrings, ref state, out string encoded))
                {
                    // A body that cannot be unescaped abandons the whole rewrite and returns the
                    // input unchanged.
                    return expression;
                }
                // An unchanged body keeps the original node, which lets Rebuild reuse untouched
                // concatenations.
                if (encoded == body)
                {
                    spelled.Add(piece);
                    continue;
                }
                spelled.Add(literal.Copy(Sql.NlString(encoded), trackerTokenSource));
                rewrite = true;
                continue;
            }
            // A host parameter spliced while the lexer is inside an inner string has its
            // backslashes doubled at run time by REPLACE, whose search and replacement literal
            // bodies are two and four backslash characters.
            if (escapeSplicedValues &&
                state == LexicalState.String &&
                piece is SqlHostParameterName)
            {
                spelled.Add(TSqlFunctionCallBuilder.Call(
                    "REPLACE",
                    piece,
                    Sql.LiteralExpr(Sql.NlString(SingleBackslashBody)),
                    Sql.LiteralExpr(Sql.NlString(DoubledBackslashBody))));
                rewrite = true;
                continue;
            }
            spelled.Add(piece);
        }
        // spelled holds exactly one entry per leaf in Flatten order, as Rebuild requires; with no
        // change the same reference is returned.
        return rewrite ? Rebuild(expression, spelled, trackerTokenSource) : expression;
    }

    /// <summary>
    /// Collects the non-concatenation leaves of expression in left-to-right order, appending to
    /// operands without clearing it. Right is pushed before Left so Left pops first; for (a + b) +
    /// c the leaves come out as a, b, c. Any other node, a parenthesized one included, counts as a
    /// leaf.
    /// </summary>
    public static void Flatten(SqlExpr expression, List<SqlExpr> operands)
    {
        var stack = new Stack<SqlExpr>();
        stack.Push(expression);
        while (stack.Count > 0)
        {
            SqlExpr node = stack.Pop();
            if (node is SqlConcatenation concatenation)
            {
                stack.Push(concatenation.Right);
                stack.Push(concatenation.Left);
                continue;
            }
            operands.Add(node);
        }
    }

    /// <summary>
    /// Walks expression in the same order as Flatten and replaces the n-th leaf with spelled[n], so
    /// spelled must come from Flatten on this same expression. Each concatenation is visited twice:
    /// first to queue its children, then, marked expanded, to pop their results (right above left).
    /// It reuses the node when both results are the original children by reference, and otherwise
    /// copies it with the new children.
    /// </summary>
    public static SqlExpr Rebuild(
        SqlExpr expression,
        List<SqlExpr> spelled,
        ICopyTrackerTokenSource trackerTokenSource)
    {
        int next = 0;
        var work = new Stack<(SqlExpr Node, bool Expanded)>();
        var results = new Stack<SqlExpr>();
        work.Push((expression, false));
        while (work.Count > 0)
        {
            (SqlExpr node, bool expanded) = work.Pop();
            if (node is not SqlConcatenation concatenation)
            {
                results.Push(spelled[next++]);
                continue;
            }
            if (!expanded)
            {
                work.Push((concatenation, true));
                work.Push((concatenation.Right, false));
                work.Push((concatenation.Left, false));
                continue;
            }
            SqlExpr right = results.Pop();
            SqlExpr left = results.Pop();
            results.Push(ReferenceEquals(left, concatenation.Left) && ReferenceEquals(right, concatenation.Right)
                ? concatenation
                : concatenation.Copy(left, right, trackerTokenSource));
        }
        return results.Pop();
    }

    /// <summary>
    /// True for a plain literal whose raw text contains a backslash, or a national literal whose
    /// value does.
    /// </summary>
    private static bool HoldsBackslash(SqlExpr piece)
    {
        return piece is SqlLiteralExpr { Literal.Text: { } text } && text.Contains(Backslash) ||
               piece is SqlNLiteralExpr { LiteralValue.Text: { } national } && national.Contains(Backslash);
    }

    /// <summary>
    /// Every '' pair becomes one quote; a lone quote fails with encoded set to body. The output
    /// doubles each quote again, and it doubles a backslash when spellsOutsideStrings is set or
    /// that character lies in an inner string. Example with spellsOutsideStrings false: SELECT
    /// ''a\b'' -- c\d unescapes to SELECT 'a\b' -- c\d and comes out as SELECT ''a\\b'' -- c\d.
    /// </summary>
    private static bool TryEncodeBody(
        string body,
        bool spellsOutsideStrings,
        ref LexicalState state,
        out string encoded)
    {
        var restored = new StringBuilder(body.Length);
        for (int index = 0; index < body.Length; index++)
        {
            char current = body[index];
            if (current == Quote)
            {
                if (index + 1 >= body.Length || body[index + 1] != Quote)
                {
                    encoded = body;
                    return false;
                }
                index++;
            }
            restored.Append(current);
        }
        string plain = restored.ToString();
        var states = new LexicalState[plain.Length];
        // The ref state is updated so the next literal piece continues from where this body ends.
        state = Advance(plain, state, states);
        var spelled = new StringBuilder(body.Length);
        for (int index = 0; index < plain.Length; index++)
        {
            char current = plain[index];
            if (current == Quote ||
                (current == Backslash && (spellsOutsideStrings || states[index] == LexicalState.String)))
            {
                spelled.Append(current);
            }
            spelled.Append(current);
        }
        encoded = spelled.ToString();
        return true;
    }

    private static LexicalState Advance(string text, LexicalState state, LexicalState[] states)
    {
        for (int index = 0; index < text.Length; index++)
        {
            char current = text[index];
            char next = index + 1 < text.Length ? text[index + 1] : NoCharacter;
            states[index] = state;
            switch (state)
            {
                case LexicalState.Executable:
                    if (current == Quote)
                    {
                        state = LexicalState.String;
                    }
                    else if (current == DoubleQuote)
                    {
                        state = LexicalState.QuotedIdentifier;
                    }
                    else if (current == Hyphen && next == Hyphen)
                    {
                        state = LexicalState.LineComment;
                        states[++index] = state;
                    }
                    else if (current == Slash && next == Asterisk)
                    {
                        state = LexicalState.BlockComment;
                        states[++index] = state;
                    }
                    break;
                case LexicalState.String:
                    // A doubled quote is an escaped quote within the inner string, not its end.
                    if (current == Quote && next == Quote)
                    {
                        states[++index] = state;
                    }
                    else if (current == Quote)
                    {
                        state = LexicalState.Executable;
                    }
                    break;
                case LexicalState.QuotedIdentifier:
                    if (current == DoubleQuote && next == DoubleQuote)
                    {
                        states[++index] = state;
                    }
                    else if (current == DoubleQuote)
                    {
                        state = LexicalState.Executable;
                    }
                    break;
                case LexicalState.LineComment:
                    // The newline that ends a line comment is itself recorded as comment.
                    if (current is LineFeed or CarriageReturn)
                    {
                        state = LexicalState.Executable;
                    }
                    break;
                case LexicalState.BlockComment:
                    if (current == Asterisk && next == Slash)
                    {
                        state = LexicalState.Executable;
                        states[++index] = state;
                    }
                    break;
            }
        }
        return state;
    }

    private enum LexicalState
    {
        Executable,
        String,
        QuotedIdentifier,
        LineComment,
        BlockComment
    }
}
