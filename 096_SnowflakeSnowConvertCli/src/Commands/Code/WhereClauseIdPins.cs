using System;
using System.Collections.Generic;
using System.Text;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Derives the 'pinned' code unit ids for a filter-application WHERE clause:
/// predicates of the exact shape <c>id = 'X'</c> or
/// <c>id IN ('A', 'B', ...)</c>, reached through parentheses and through
/// top-level AND/OR, pin their ids.
///
/// Closed-world scope: <c>id</c> is treated as the CodeUnit identifier
/// (CodeUnitRegistry.CodeUnit.Id) — the closed-world WHERE reference grammar
/// has no alias syntax, so a bare <c>id</c> column always denotes
/// that property in this environment. Any construct outside simple SQL
/// (block or line comments, backticks, double quotes, brackets, braces,
/// tagged/escape-prefixed strings, or a CASE expression) pins nothing.
/// A predicate that is not an exact pin shape (for example <c>id LIKE 'A%'</c> or
/// <c>id = 'A' OR name = 'X'</c>) pins nothing and is still applied as a filter.
/// </summary>
internal static class WhereClauseIdPins
{
    private const string KeywordAnd = "AND";
    private const string KeywordOr = "OR";
    private const string KeywordNot = "NOT";
    private const string KeywordIn = "IN";
    // CASE is Unsupported: the pin surface is exact pins only, and CASE branches
    // return arbitrary expressions (not ids), so no CASE-as-pin shape is reachable.
    private const string KeywordCase = "CASE";
    private const string KeywordBetween = "BETWEEN";

    /// <summary>
    /// The ids pinned by <paramref name="whereClause"/>: predicates of shape
    /// <c>id = 'X'</c> (exactly one literal, with or without surrounding parens) or
    /// <c>id IN ('X', ...)</c> (one or more literals; <c>=</c> is reserved for exactly one),
    /// reached top-level, through parentheses, AND/OR.
    /// Unsupported constructs (block or line comments, backticks, double quotes, brackets,
    /// braces, tagged strings, CASE) and malformed input return an empty set,
    /// failing closed to the filter path.
    /// </summary>
    public static IReadOnlySet<string> PinnedIds(string whereClause)
    {
        // Ordinal comparison keeps ids case-sensitive, so 'A' and 'a' are two pins, while a
        // duplicate literal collapses to one entry.
        var ids = new HashSet<string>(StringComparer.Ordinal);
        if (string.IsNullOrWhiteSpace(whereClause))
        {
            return ids;
        }

        var tokens = Tokenize(whereClause);
        if (tokens is null)
        {
            return ids;
        }

        var parser = new Parser(tokens);
        var parsed = parser.ParseOr();
        // A parse that stops before the last token (for example a stray ')') pins nothing, since
        // only part of the clause was understood.
        if (parsed is not null && parser.AtEnd)
        {
            ids.UnionWith(parsed);
        }

        return ids;
    }

    private enum TokenKind
    {
        Word,
        String,
        OpenParen,
        CloseParen,
        Comma,
        Other,
    }

    private readonly record struct Token(TokenKind Kind, string Text)
    {
        public bool IsWord(string keyword) =>
            Kind == TokenKind.Word && string.Equals(Text, keyword, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Tokenizes the WHERE clause, returning <c>null</c> for any construct the
    /// closed-world environment does not model: block or line comments, backticks,
    /// double quotes, brackets, braces, tagged/escape-prefixed strings, unterminated
    /// strings, or a CASE word.
    /// </summary>
    private static List<Token>? Tokenize(string text)
    {
        var tokens = new List<Token>();
        var index = 0;
        while (index < text.Length)
        {
            var characterValue = text[index];
            // '\0' stands in for "no next character" so the two-character checks below never index
            // past the end.
            var next = index + 1 < text.Length ? text[index + 1] : '\0';

            if (char.IsWhiteSpace(characterValue))
            {
                index++;
                continue;
            }

            // Any of these characters makes the whole clause pin nothing rather than risk
            // misreading quoted or commented text.
            bool isOutOfScope =
                characterValue is '"' or '$' or '[' or ']' or '`' or '{' or '}'
                || (characterValue == '-' && next == '-')
                || (characterValue == '/' && next is '*' or '/');

            if (isOutOfScope)
                return null;

            if (characterValue == '\'')
            {
                var content = new StringBuilder();
                index++;
                while (true)
                {
                    if (index >= text.Length)
                    {
                        return null;
                    }

                    if (text[index] == '\'')
                    {
                        // A doubled quote is the SQL escape for one quote: 'O''Brien' yields the
                        // literal O'Brien.
                        if (index + 1 < text.Length && text[index + 1] == '\'')
                        {
                            content.Append('\'');
                            index += 2;
                            continue;
                        }

                        index++;
                        break;
                    }

                    // Backslash escapes are not modeled, so any backslash inside a literal rejects
                    // the clause instead of guessing its meaning.
                    if (text[index] == '\\')
                    {
                        return null;
                    }

                    content.Append(text[index++]);
                }

                tokens.Add(new Token(TokenKind.String, content.ToString()));
                continue;
            }

            // Dots are allowed after the first character so qualified names such as t.id stay one
            // word, which then never equals "id".
            if (char.IsLetterOrDigit(characterValue) || characterValue == '_')
            {
                var start = index;
                while (index < text.Length
                    && (char.IsLetterOrDigit(text[index]) || text[index] == '.' || text[index] == '_'))
                {
                    index++;
                }

                var word = new Token(TokenKind.Word, text.Substring(start, index - start));
                // CASE is rejected during tokenizing so no branch value can ever be read as a pin.
                if (word.IsWord(KeywordCase))
                {
                    return null;
                }

                tokens.Add(word);
                continue;
            }

            if (characterValue == '(')
            {
                tokens.Add(new Token(TokenKind.OpenParen, "("));
            }
            else if (characterValue == ')')
            {
                tokens.Add(new Token(TokenKind.CloseParen, ")"));
            }
            else if (characterValue == ',')
            {
                tokens.Add(new Token(TokenKind.Comma, ","));
            }
            else
            {
                // Unmodeled punctuation (';', '*', comparison operators, ...)
                // becomes an opaque operator token.
                var start = index;
                // Runs of comparison characters form one token, so "<>" and ">=" stay whole; any
                // other single character becomes its own token.
                while (index < text.Length && "=<>!".Contains(text[index]))
                {
                    index++;
                }

                if (index == start)
                {
                    index++;
                }

                tokens.Add(new Token(TokenKind.Other, text.Substring(start, index - start)));
                continue;
            }

            index++;
        }

        return tokens;
    }

    private sealed class Parser
    {
        private readonly List<Token> _tokens;
        private int position;

        public Parser(List<Token> tokens) => _tokens = tokens;

        public bool AtEnd => position == _tokens.Count;

        private Token? Peek => position < _tokens.Count ? _tokens[position] : null;

        public List<string>? ParseOr() => ParseConnective(KeywordOr, ParseAnd);

        private List<string>? ParseAnd() => ParseConnective(KeywordAnd, ParseNot);

        private List<string>? ParseConnective(string keyword, Func<List<string>?> operand)
        {
            // Ids from every operand are collected for both AND and OR, so "id = 'A' AND id = 'B'"
            // pins both A and B.
            var ids = operand();
            if (ids is null)
            {
                return null;
            }

            while (Peek is Token token && token.IsWord(keyword))
            {
                position++;
                var next = operand();
                if (next is null)
                {
                    return null;
                }

                ids.AddRange(next);
            }

            return ids;
        }

        private List<string>? ParseNot()
        {
            if (Peek is Token token && token.IsWord(KeywordNot))
            {
                position++;
                // A negated operand must still parse, but its ids are dropped: NOT id = 'A' pins
                // nothing.
                return ParseNot() is null ? null : new List<string>();
            }

            if (Peek?.Kind == TokenKind.OpenParen)
            {
                // A '(' can open a nested expression or be part of a predicate such as (a + b) =
                // c; the group is tried first and undone on failure.
                var group = ParseGroup();
                if (group is not null)
                {
                    return group;
                }
            }

            return ParsePredicate();
        }

        // A parenthesized group is parsed as a nested expression. It is accepted
        // only when its closing ')' is followed by the end of input, another ')'
        // or AND/OR; otherwise the position is restored and the caller falls back
        // to parsing the tokens as a single predicate.
        private List<string>? ParseGroup()
        {
            var save = position;
            position++;
            var ids = ParseOr();
            if (ids is not null && Peek?.Kind == TokenKind.CloseParen)
            {
                position++;
                // A group followed by anything else, such as "(x) = 1", is part of a larger
                // predicate and is reparsed as one.
                if (Peek is not Token next
                    || next.Kind == TokenKind.CloseParen
                    || next.IsWord(KeywordAnd)
                    || next.IsWord(KeywordOr))
                {
                    return ids;
                }
            }

            position = save;
            return null;
        }

        // A predicate runs until, at parenthesis depth zero, a ')' or OR is reached,
        // or an AND that does not belong to a preceding BETWEEN ... AND operand.
        // An empty predicate or one with unbalanced parentheses fails.
        private List<string>? ParsePredicate()
        {
            var start = position;
            var depth = 0;
            var awaitingBetweenOperand = false;
            while (Peek is Token token)
            {
                if (depth == 0 && (token.Kind == TokenKind.CloseParen || token.IsWord(KeywordOr)))
                {
                    break;
                }

                // In "x BETWEEN 1 AND 5 AND id = 'A'" the first AND belongs to BETWEEN and the
                // second ends the predicate.
                if (depth == 0 && token.IsWord(KeywordAnd))
                {
                    if (!awaitingBetweenOperand)
                    {
                        break;
                    }

                    awaitingBetweenOperand = false;
                }
                else if (depth == 0 && token.IsWord(KeywordBetween))
                {
                    awaitingBetweenOperand = true;
                }

                // Parentheses nested inside a predicate, such as IN (...), are tracked so a ')'
                // inside them does not end it.
                depth += token.Kind switch
                {
                    TokenKind.OpenParen => 1,
                    TokenKind.CloseParen => -1,
                    _ => 0,
                };
                position++;
            }

            if (position == start || depth != 0)
            {
                return null;
            }

            return PinsOf(_tokens.GetRange(start, position - start));
        }

        private static List<string>? PinsOf(List<Token> predicate)
        {
            List<Token> literals;
            List<string> ids;

            // The column must be exactly lower-case "id", since the pattern match is ordinal; "ID
            // = 'A'" is still filtered but pins nothing.
            if (predicate.Count < 3
                || predicate[0] is not (TokenKind.Word, "id"))
            {
                return new List<string>();
            }

            // Exactly three tokens are required, so "id = 'A' ;" or "id = 'A' || 'B'" pins
            // nothing.
            if (predicate.Count == 3
                && predicate[1] is (TokenKind.Other, "=")
                && predicate[2].Kind == TokenKind.String)
            {
                return new List<string> { predicate[2].Text };
            }

            if (predicate[1].IsWord(KeywordIn)
                && predicate[2].Kind == TokenKind.OpenParen
                && predicate[^1].Kind == TokenKind.CloseParen)
            {
                // The tokens inside the parentheses must alternate string, comma, string: ('A',
                // 'B') yields five tokens with strings at even positions.
                literals = [.. predicate[3..^1]];
                ids = new List<string>();
                for (var index = 0; index < literals.Count; index++)
                {
                    var expectedKind = index % 2 == 0 ? TokenKind.String : TokenKind.Comma;
                    if (literals[index].Kind != expectedKind)
                    {
                        // A missing or trailing ',' is malformed and pins nothing.
                        return new List<string>();
                    }

                    if (expectedKind == TokenKind.String)
                    {
                        ids.Add(literals[index].Text);
                    }
                }

                // An odd count means the list ends on a string; an empty list "id IN ()" has count
                // zero and pins nothing.
                return literals.Count % 2 == 1 ? ids : new List<string>();
            }

            // Anything else involving 'id' (;, =, <>, LIKE, id-in-the-middle...) is not an
            // exact pin.
            return new List<string>();
        }
    }
}
