using System.Text;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Interprets a quote-doubled Transact-SQL path literal handed to an XQuery function together
/// with its `NAMESPACES` bindings, where element steps may carry filter predicates:
/// `contains(., 'text')`, `contains(@attribute, 'text')`, `[@attribute='text']` and
/// `[@attribute='text' and contains(@other, 'text')]`, each operand a string literal or a
/// `sql:variable` binding.
/// </summary>
/// <remarks>
/// A declared default element namespace is not admitted, and neither is an unprefixed
/// `xmlns` attribute name.
/// </remarks>
public static class TSqlXmlNamespacedFilterPathParser
{
    private const string AndKeyword = "and";
    private const string ContainsFunction = "contains";
    private const string SqlVariableFunction = "sql:variable";
    private const string ContextAttributePrefix = "./@";

    /// <summary>
    /// The reserved attribute name that declares a namespace rather than naming an attribute.
    /// </summary>
    private const string ReservedXmlnsName = "xmlns";

    /// <summary>
    /// Parses a filter path literal, or returns <c>null</c> when the path does not fit this form
    /// or contains no element name. The literal carries a run of `/`-separated element names,
    /// the first optionally reached through `//`, each optionally carrying a filtering predicate.
    /// </summary>
    public static TSqlXmlNamespacedFilterPath? Parse(string literalText, TSqlXmlNamespaceBindings bindings)
        => Parse(literalText, bindings, readsAttributeTest: false);

    /// <summary>
    /// Parses the argument of `exist`: the same family as <see cref="Parse"/>, additionally
    /// admitting a terminal attribute test after the element steps.
    /// </summary>
    public static TSqlXmlNamespacedFilterPath? ParseExist(string literalText, TSqlXmlNamespaceBindings bindings)
        => Parse(literalText, bindings, readsAttributeTest: true);

    /// <summary>
    /// Parses the element steps of a filter path, optionally closed by a terminal attribute test.
    /// </summary>
    private static TSqlXmlNamespacedFilterPath? Parse(string literalText, TSqlXmlNamespaceBindings bindings, bool readsAttributeTest)
    {
        // A declared default namespace would change what every unprefixed name here resolves to,
        // and this form resolves unprefixed names under no namespace, so the whole path is refused
        // rather than misread.
        if (bindings.DefaultUri is not null)
        {
            return null;
        }

        // The scanner works on the unquoted text, so doubled quotes are already collapsed before
        // string literals are read.
        var scanner = new Scanner(TSqlXmlPathParser.UnquotePath(literalText));
        var steps = new List<TSqlXmlNamespacedFilterPath.Step>();
        while (!scanner.AtEnd)
        {
            // Every step must open with a slash, so text without one, or trailing text after a
            // predicate, fails here.
            if (!scanner.TryConsume("/"))
            {
                return null;
            }

            // Only the first step may be reached through the descendant axis.
            bool isDescendant = scanner.TryConsume("/");
            // A later `//` step is refused because a descendant search in the middle of the path
            // is not represented by a step.
            if (isDescendant && steps.Count > 0)
            {
                return null;
            }

            // The attribute test is tried only after at least one element step and never straight
            // after `//`, so `/@a[...]` and `//@a[...]` both fail.
            if (readsAttributeTest && !isDescendant && steps.Count > 0 && scanner.TryConsume("@"))
            {
                // Whether any earlier step used the descendant axis decides whether the contains
                // form of the test is admitted.
                if (!TryReadTerminalAttributeTest(scanner, bindings, steps.Exists(step => step.IsDescendant), out var attributeTest)
                    || !scanner.AtEnd)
                {
                    return null;
                }

                // The attribute test is stored as one more predicate on the last element step, and
                // the path is marked so the caller can tell it ends in a test.
                steps[^1].Predicates.Add(attributeTest);
                return new TSqlXmlNamespacedFilterPath(steps) { EndsInAttributeTest = true };
            }

            if (!TryReadQualifiedName(scanner, bindings, out string uri, out string localName))
            {
                return null;
            }

            var predicates = new List<TSqlXmlNamespacedFilterPath.Term>();
            // A step without `[` keeps an empty predicate list; once `[` is consumed the predicate
            // must parse through its closing bracket.
            if (scanner.TryConsume("[") && !TryReadPredicate(scanner, bindings, predicates))
            {
                return null;
            }

            steps.Add(new TSqlXmlNamespacedFilterPath.Step(isDescendant, uri, localName, predicates));
        }

        // An empty or blank literal yields no steps and is refused like a malformed one.
        return steps.Count == 0 ? null : new TSqlXmlNamespacedFilterPath(steps);
    }

    /// <summary>
    /// Recognizes a context attribute reference: an `@attribute`, optionally parenthesized and
    /// then optionally followed by `[1]`. Fails under a declared default element namespace.
    /// </summary>
    public static bool TryParseContextAttribute(
        string literalText,
        TSqlXmlNamespaceBindings bindings,
        out string uri,
        out string localName)
    {
        // The outputs are set empty first so every failing return leaves them defined.
        uri = string.Empty;
        localName = string.Empty;
        if (bindings.DefaultUri is not null)
        {
            return false;
        }

        var scanner = new Scanner(TSqlXmlPathParser.UnquotePath(literalText));
        scanner.SkipWhiteSpace();
        // Whitespace is allowed around the parentheses and the name, unlike the element path
        // parser, which refuses any whitespace.
        bool parenthesized = scanner.TryConsume("(");
        scanner.SkipWhiteSpace();
        if (!scanner.TryConsume("@") || !TryReadAttributeName(scanner, bindings, out uri, out localName))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        if (parenthesized)
        {
            if (!scanner.TryConsume(")"))
            {
                return false;
            }

            // The `[1]` is optional and is accepted only after a closing parenthesis; on a bare
            // `@attribute` it is left unconsumed and fails the end check.
            scanner.TryConsume("[1]");
            scanner.SkipWhiteSpace();
        }

        return scanner.AtEnd;
    }

    /// <summary>
    /// Reads a terminal attribute test after its `@`: the attribute name followed by a predicate
    /// that either compares the attribute's value (`.`) with a string literal or, for an
    /// unprefixed attribute, applies `contains(., ...)` to it.
    /// </summary>
    private static bool TryReadTerminalAttributeTest(
        Scanner scanner,
        TSqlXmlNamespaceBindings bindings,
        bool followsDescendantStep,
        out TSqlXmlNamespacedFilterPath.Term term)
    {
        // The placeholder term is only what a caller sees on failure.
        term = new TSqlXmlNamespacedFilterPath.Term(
            TSqlXmlNamespacedFilterPath.TermKind.AttributeEquals, string.Empty, string.Empty,
            new TSqlXmlNamespacedFilterPath.Operand(null, null));
        if (!TryReadAttributeName(scanner, bindings, out string uri, out string localName)
            || !scanner.TryConsume("["))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        // Without `.`, the only other form is a contains test, for example `@a[contains(., 'x')]`.
        if (!scanner.TryConsume("."))
        {
            // Only a literal contains test over an unprefixed attribute, not after a
            // descendant step, is admitted here.
            if (followsDescendantStep
                || uri.Length > 0
                || !TryReadTerm(scanner, bindings, out var containsTerm)
                || containsTerm is not { Kind: TSqlXmlNamespacedFilterPath.TermKind.StringValueContains, Operand.Literal: not null })
            {
                return false;
            }

            scanner.SkipWhiteSpace();
            if (!scanner.TryConsume("]"))
            {
                return false;
            }

            // The attribute name travels in the term with an empty uri, which holds because
            // prefixed names were refused above.
            term = new TSqlXmlNamespacedFilterPath.Term(
                TSqlXmlNamespacedFilterPath.TermKind.AttributePresentContains, string.Empty, localName,
                containsTerm.Operand);
            return true;
        }

        scanner.SkipWhiteSpace();
        if (!scanner.TryConsume("="))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        // Equality in this form takes only a literal, never a `sql:variable` binding.
        if (!TryReadStringLiteral(scanner, out string literal))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        if (!scanner.TryConsume("]"))
        {
            return false;
        }

        term = new TSqlXmlNamespacedFilterPath.Term(
            TSqlXmlNamespacedFilterPath.TermKind.AttributeEquals, uri, localName,
            new TSqlXmlNamespacedFilterPath.Operand(literal, null));
        return true;
    }

    /// <summary>
    /// Reads a predicate list after its opening bracket, one or more terms joined by `and`.
    /// </summary>
    private static bool TryReadPredicate(
        Scanner scanner,
        TSqlXmlNamespaceBindings bindings,
        List<TSqlXmlNamespacedFilterPath.Term> terms)
    {
        do
        {
            scanner.SkipWhiteSpace();
            if (!TryReadTerm(scanner, bindings, out var term))
            {
                return false;
            }

            terms.Add(term);
            // Whitespace is skipped before the keyword check, so `a and b` and a closing `]` after
            // spaces both parse.
            scanner.SkipWhiteSpace();
        }
        while (scanner.TryConsumeKeyword(AndKeyword));

        // An empty predicate `[]` never gets here, because the first term must parse.
        return scanner.TryConsume("]");
    }

    /// <summary>
    /// Reads one comparison: an attribute equality or a `contains` call.
    /// </summary>
    private static bool TryReadTerm(
        Scanner scanner,
        TSqlXmlNamespaceBindings bindings,
        out TSqlXmlNamespacedFilterPath.Term term)
    {
        term = new TSqlXmlNamespacedFilterPath.Term(
            TSqlXmlNamespacedFilterPath.TermKind.AttributeEquals, string.Empty, string.Empty,
            new TSqlXmlNamespacedFilterPath.Operand(null, null));
        if (scanner.TryConsume("@"))
        {
            if (!TryReadAttributeName(scanner, bindings, out string attributeUri, out string attributeName))
            {
                return false;
            }

            scanner.SkipWhiteSpace();
            if (!scanner.TryConsume("="))
            {
                return false;
            }

            scanner.SkipWhiteSpace();
            if (!TryReadOperand(scanner, out var operand))
            {
                return false;
            }

            term = new TSqlXmlNamespacedFilterPath.Term(
                TSqlXmlNamespacedFilterPath.TermKind.AttributeEquals, attributeUri, attributeName, operand);
            return true;
        }

        if (!scanner.TryConsumeKeyword(ContainsFunction))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        if (!scanner.TryConsume("("))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        var kind = TSqlXmlNamespacedFilterPath.TermKind.StringValueContains;
        string uri = string.Empty;
        string localName = string.Empty;
        // The `./@` form is tried before `@`, so `contains(./@a, ...)` and `contains(@a, ...)`
        // yield the same term.
        if (scanner.TryConsume(ContextAttributePrefix) || scanner.TryConsume("@"))
        {
            if (!TryReadAttributeName(scanner, bindings, out uri, out localName))
            {
                return false;
            }

            kind = TSqlXmlNamespacedFilterPath.TermKind.AttributeContains;
        }
        else if (!scanner.TryConsume("."))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        if (!scanner.TryConsume(","))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        if (!TryReadOperand(scanner, out var searchText))
        {
            return false;
        }

        scanner.SkipWhiteSpace();
        if (!scanner.TryConsume(")"))
        {
            return false;
        }

        term = new TSqlXmlNamespacedFilterPath.Term(kind, uri, localName, searchText);
        return true;
    }

    /// <summary>
    /// Reads a comparison value: a string literal or a `sql:variable` binding.
    /// </summary>
    private static bool TryReadOperand(Scanner scanner, out TSqlXmlNamespacedFilterPath.Operand operand)
    {
        operand = new TSqlXmlNamespacedFilterPath.Operand(null, null);
        // Matching is ordinal and exact, so `sql:variable` in another case is read as a plain name
        // and fails as a literal.
        if (scanner.TryConsume(SqlVariableFunction))
        {
            scanner.SkipWhiteSpace();
            if (!scanner.TryConsume("(") || !TryReadStringLiteral(scanner, out string variableName))
            {
                return false;
            }

            scanner.SkipWhiteSpace();
            // Only a name such as `@id` is bound; a name failing the check rejects the whole
            // operand.
            if (!scanner.TryConsume(")") || !IsVariableName(variableName))
            {
                return false;
            }

            operand = new TSqlXmlNamespacedFilterPath.Operand(null, variableName);
            return true;
        }

        if (!TryReadStringLiteral(scanner, out string value))
        {
            return false;
        }

        operand = new TSqlXmlNamespacedFilterPath.Operand(value, null);
        return true;
    }

    /// <summary>
    /// Reads a single- or double-quoted string literal, its quote doubled to escape it, refusing
    /// any literal that contains an entity or character reference.
    /// </summary>
    private static bool TryReadStringLiteral(Scanner scanner, out string value)
    {
        value = string.Empty;
        char quote = scanner.Peek();
        if (quote is not ('"' or '\''))
        {
            return false;
        }

        scanner.Advance();
        var builder = new StringBuilder();
        while (!scanner.AtEnd)
        {
            char character = scanner.Peek();
            scanner.Advance();
            // Any `&` rejects the literal, because an entity or character reference would make the
            // text differ from what it resolves to.
            if (character == '&')
            {
                return false;
            }

            if (character != quote)
            {
                builder.Append(character);
                continue;
            }

            // A doubled quote is the literal's own quote; a lone one ends the literal.
            if (scanner.Peek() == quote)
            {
                scanner.Advance();
                builder.Append(character);
                continue;
            }

            value = builder.ToString();
            return true;
        }

        // Running out of text before the closing quote means the literal was never closed.
        return false;
    }

    /// <summary>
    /// Reads a name, optionally prefixed, resolving a prefix through the in-scope bindings. An
    /// unprefixed name resolves under no namespace.
    /// </summary>
    private static bool TryReadQualifiedName(
        Scanner scanner,
        TSqlXmlNamespaceBindings bindings,
        out string uri,
        out string localName)
    {
        uri = string.Empty;
        localName = scanner.ReadName();
        if (localName.Length == 0)
        {
            return false;
        }

        if (!scanner.TryConsume(":"))
        {
            return true;
        }

        string prefix = localName;
        localName = scanner.ReadName();
        // An unbound prefix fails the name rather than falling back to no namespace.
        return localName.Length > 0 && bindings.TryGetUri(prefix, out uri);
    }

    /// <summary>
    /// Reads an attribute name, refusing the unprefixed reserved `xmlns` name.
    /// </summary>
    private static bool TryReadAttributeName(
        Scanner scanner,
        TSqlXmlNamespaceBindings bindings,
        out string uri,
        out string localName)
    {
        if (!TryReadQualifiedName(scanner, bindings, out uri, out localName))
        {
            return false;
        }

        // A prefixed name such as `p:xmlns` passes, because only the unprefixed `xmlns` declares a
        // namespace.
        return uri.Length > 0 || !localName.Equals(ReservedXmlnsName, StringComparison.Ordinal);
    }

    /// <summary>
    /// Recognizes an `@` variable name, the form `sql:variable` binds.
    /// </summary>
    private static bool IsVariableName(string candidate)
    {
        if (candidate.Length < 2
            || candidate[0] != '@'
            || (!char.IsAsciiLetter(candidate[1]) && candidate[1] != '_'))
        {
            return false;
        }

        // The loop starts at 1 but stops at the `@` only in the index-0 check above, so index 1
        // onward must be letters, digits or `_`.
        for (int i = 1; i < candidate.Length; i++)
        {
            if (!char.IsAsciiLetterOrDigit(candidate[i]) && candidate[i] != '_')
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// A cursor over the unquoted path text that decides the form without throwing on input it
    /// does not admit.
    /// </summary>
    private sealed class Scanner
    {
        private readonly string text;
        private int position;

        public Scanner(string text) => this.text = text;

        public bool AtEnd => this.position >= this.text.Length;

        public char Peek() => this.AtEnd ? '\0' : this.text[this.position];

        public void Advance() => this.position++;

        public bool TryConsume(string expected)
        {
            // CompareOrdinal bounds the compared length by the remaining text, so a partial match
            // at the end compares unequal instead of throwing.
            if (string.CompareOrdinal(this.text, this.position, expected, 0, expected.Length) != 0)
            {
                return false;
            }

            this.position += expected.Length;
            return true;
        }

        /// <summary>
        /// Consumes a keyword only as a whole token, so a name that merely begins with it is not
        /// mistaken for the keyword.
        /// </summary>
        public bool TryConsumeKeyword(string keyword)
        {
            int end = this.position + keyword.Length;
            // For example, `android` is not taken as `and` because the `r` after it is a name
            // character. At the end of text the keyword is still accepted.
            if (end < this.text.Length && IsNameCharacter(this.text[end]))
            {
                return false;
            }

            return this.TryConsume(keyword);
        }

        public void SkipWhiteSpace()
        {
            while (!this.AtEnd && char.IsWhiteSpace(this.text[this.position]))
            {
                this.position++;
            }
        }

        /// <summary>
        /// Reads an NCName, or an empty string when the text does not start one.
        /// </summary>
        public string ReadName()
        {
            int start = this.position;
            if (!this.AtEnd && (char.IsAsciiLetter(this.text[start]) || this.text[start] == '_'))
            {
                this.position++;
                while (!this.AtEnd && IsNameCharacter(this.text[this.position]))
                {
                    this.position++;
                }
            }

            // When no name starts here, the slice is empty and the position is unchanged.
            return this.text[start..this.position];
        }

        /// <summary>
        /// Recognizes the admitted subset of name characters.
        /// </summary>
        private static bool IsNameCharacter(char character)
            => char.IsAsciiLetterOrDigit(character) || character is '-' or '.' or '_';
    }
}
