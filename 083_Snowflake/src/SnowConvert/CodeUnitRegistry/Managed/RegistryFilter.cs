/*
 * Turns a SQL WHERE-like text into a tree of nodes once, then checks that tree against the JSON
 * object of each code unit. Tokenize splits the text into tokens that always end with an End
 * token. Parser reads them by recursive descent, so OR binds loosest, then AND, then NOT, then a
 * single predicate. Each node answers true or false for one unit; an operand yields a list of
 * values because a field path through arrays can reach several. Every syntax error is a
 * RegistryException with ErrorCode.FilterError and a 1-based character position.
 */
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// The WHERE-like filter of the registry queries (<c>scai code find --where "source.name = 'T1'"</c>,
/// <c>id IN ('a', 'b')</c>, <c>updatedAt >= '2025-01-01T00:00:00Z'</c>). Part of the managed registry
/// engine that stands in for the native library "scai_state" (see Interop.Managed.cs); the grammar is
/// the one <see cref="Reference"/> documents.
/// </summary>
internal sealed class RegistryFilter
{
    /// <summary>
    /// User-facing description of the grammar that Tokenize and Parser implement; when either
    /// changes, this text has to be changed with it.
    /// </summary>
    internal const string Reference = """
        Code unit filter (--where)

        A filter is a boolean expression over the fields of a code unit, written like a SQL WHERE clause:

          source.name = 'ORDERS'
          source.objectType IN ('table', 'view') AND NOT inScope = false
          source.canonicalName ILIKE '%sales%'
          updatedAt >= '2025-01-01T00:00:00Z'
          codeStatus.conversion.status IS NULL OR issues.code = 'SSC-EWI-0001'

        Fields are paths of the code unit's JSON, dot-separated and matched without regard to case:
        id, kind, inScope, isMissing, updatedAt, source.platform, source.database, source.schema,
        source.package, source.name, source.canonicalName, source.objectType, target.database,
        target.schema, target.name, target.objectType, target.format, files.source.path,
        files.converted.path, codeStatus.<step>.status, cloudStatus.deployment.status, planning.wave,
        planning.topologicalRank, dependencies.dependsOn.id, issues.code, parts.name, ...
        A path that goes through a list (issues, parts, dependencies.dependsOn) matches when any element
        matches. A field the unit does not have is NULL.

        Values: 'text' (a quote inside is written twice: 'O''Brien'), numbers, TRUE, FALSE, NULL.
        Enumerated fields hold their names in camelCase (objectType 'table', platform 'sqlServer').

        Operators:
          =  ==  !=  <>  <  <=  >  >=     text compares without regard to case; dates (yyyy-MM-dd...)
                                          compare as points in time, numbers as numbers
          [NOT] LIKE 'pattern'             % any text, _ one character; case-sensitive
          [NOT] ILIKE 'pattern'            as LIKE, without regard to case
          [NOT] IN (value, ...)
          IS [NOT] NULL
          NOT, AND, OR, ( )                NOT binds tighter than AND, AND tighter than OR
        A field alone is true when it holds TRUE.
        Comparing with a NULL field is false, so use IS NULL to find units without a value.
        """;

    /// <summary>
    /// Built once by Parse; Matches only reads it, so one filter can be checked against any number
    /// of units.
    /// </summary>
    private readonly Node root;

    private RegistryFilter(Node root)
    {
        this.root = root;
    }

    /// <summary>Parses a filter; a blank text gives a filter that matches every unit.</summary>
    public static RegistryFilter Parse(string? text)
    {
        // Null, empty or whitespace-only text never reaches the tokenizer, and the constant true
        // node lets every unit through.
        if (string.IsNullOrWhiteSpace(text))
        {
            return new RegistryFilter(new ConstantNode(true));
        }
        var parser = new Parser(Tokenize(text));
        var node = parser.ParseExpression();
        // Needed because ParseExpression stops at the first token it cannot use: for "id = 1 x" it
        // returns after "id = 1", and only this check turns the leftover "x" into an error.
        parser.ExpectEnd();
        return new RegistryFilter(node);
    }

    public bool Matches(JsonObject unit) => root.Evaluate(unit);

    // ---------------------------------------------------------------- tokens

    private enum TokenKind { Identifier, String, Number, Symbol, End }

    /// <summary>
    /// Position is the 0-based index of the token's first character; Error adds 1 when it reports
    /// it.
    /// </summary>
    private readonly record struct Token(TokenKind Kind, string Text, int Position);

    private static List<Token> Tokenize(string text)
    {
        var tokens = new List<Token>();
        var i = 0;
        while (i < text.Length)
        {
            var c = text[i];
            if (char.IsWhiteSpace(c))
            {
                i++;
            }
            else if (c == '\'' || c == '"')
            {
                // A quote is escaped by doubling it.
                var start = i++;
                // Single and double quotes both start a text value, and only the same quote
                // character closes it; 'O''Brien' yields O'Brien.
                var sb = new StringBuilder();
                while (true)
                {
                    if (i >= text.Length)
                    {
                        // Reports the position of the opening quote, not the end of the text.
                        throw Error(start, "unterminated text value");
                    }
                    if (text[i] == c)
                    {
                        if (i + 1 < text.Length && text[i + 1] == c)
                        {
                            sb.Append(c);
                            i += 2;
                            continue;
                        }
                        i++;
                        break;
                    }
                    sb.Append(text[i++]);
                }
                tokens.Add(new Token(TokenKind.String, sb.ToString(), start));
            }
            else if (char.IsDigit(c) || (c == '-' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
            {
                var start = i++;
                while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                {
                    i++;
                }
                tokens.Add(new Token(TokenKind.Number, text[start..i], start));
            }
            else if (char.IsLetter(c) || c == '_')
            {
                var start = i++;
                // Dots are part of an identifier, so "source.name" is one token. Keywords such as
                // AND, NOT, IN and TRUE are identifiers as well; the parser tells them apart
                // without regard to case.
                while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.'))
                {
                    i++;
                }
                tokens.Add(new Token(TokenKind.Identifier, text[start..i], start));
            }
            else
            {
                var two = i + 1 < text.Length ? text.Substring(i, 2) : null;
                // Two-character operators are tried first so that "<=" is not split into "<" and
                // "="; a lone "!" is rejected.
                if (two is "<=" or ">=" or "!=" or "<>" or "==")
                {
                    tokens.Add(new Token(TokenKind.Symbol, two, i));
                    i += 2;
                }
                else if (c is '=' or '<' or '>' or '(' or ')' or ',')
                {
                    tokens.Add(new Token(TokenKind.Symbol, c.ToString(), i));
                    i++;
                }
                else
                {
                    throw Error(i, $"unexpected character '{c}'");
                }
            }
        }
        // The End token sits just past the text, so errors at the end report position Length + 1.
        tokens.Add(new Token(TokenKind.End, "", text.Length));
        return tokens;
    }

    /// <summary>
    /// Returns the exception instead of throwing it, so call sites write "throw Error(...)" and the
    /// compiler sees that they end there.
    /// </summary>
    private static RegistryException Error(int position, string message) =>
        new(ErrorCode.FilterError, $"Invalid filter at position {position + 1}: {message}.");

    // ---------------------------------------------------------------- parser

    private sealed class Parser
    {
        private readonly List<Token> tokens;
        /// <summary>
        /// Index of the current token and the only mutable state; each Parse call builds its own
        /// Parser.
        /// </summary>
        private int index;

        public Parser(List<Token> tokens)
        {
            this.tokens = tokens;
        }

        private Token Current => tokens[index];

        /// <summary>
        /// The lookahead is clamped to the last token, which is End and never an Identifier, so
        /// peeking past the end gives false instead of throwing.
        /// </summary>
        private bool IsKeyword(string keyword, int offset = 0) =>
            tokens[Math.Min(index + offset, tokens.Count - 1)] is { Kind: TokenKind.Identifier } t
            && string.Equals(t.Text, keyword, StringComparison.OrdinalIgnoreCase);

        private bool IsSymbol(string symbol) => Current.Kind == TokenKind.Symbol && Current.Text == symbol;

        private void Expect(string symbol)
        {
            if (!IsSymbol(symbol))
            {
                throw Error(Current.Position, $"expected '{symbol}'");
            }
            index++;
        }

        public void ExpectEnd()
        {
            if (Current.Kind != TokenKind.End)
            {
                throw Error(Current.Position, $"unexpected '{Current.Text}'");
            }
        }

        public Node ParseExpression()
        {
            var left = ParseAnd();
            // The loop nests to the left, so "a OR b OR c" becomes Or(Or(a, b), c).
            while (IsKeyword("OR"))
            {
                index++;
                left = new OrNode(left, ParseAnd());
            }
            return left;
        }

        private Node ParseAnd()
        {
            var left = ParseNot();
            while (IsKeyword("AND"))
            {
                index++;
                left = new AndNode(left, ParseNot());
            }
            return left;
        }

        private Node ParseNot()
        {
            // Recursion allows "NOT NOT x". Because NOT parses only one predicate, "NOT a AND b"
            // means (NOT a) AND b.
            if (IsKeyword("NOT"))
            {
                index++;
                return new NotNode(ParseNot());
            }
            return ParsePredicate();
        }

        private Node ParsePredicate()
        {
            if (IsSymbol("("))
            {
                index++;
                // Inside parentheses parsing restarts at the loosest level, OR.
                var inner = ParseExpression();
                Expect(")");
                return inner;
            }

            // The left side may be a literal as well as a field, so "'table' = source.objectType"
            // is accepted.
            var left = ParseOperand();
            if (Current.Kind == TokenKind.Symbol && Current.Text is "=" or "==" or "!=" or "<>" or "<" or "<=" or ">" or ">=")
            {
                var op = Current.Text;
                index++;
                return new CompareNode(left, op, ParseOperand());
            }

            if (IsKeyword("IS"))
            {
                index++;
                var negated = false;
                if (IsKeyword("NOT"))
                {
                    negated = true;
                    index++;
                }
                // Only NULL may follow IS; "x IS TRUE" is an error.
                if (!IsKeyword("NULL"))
                {
                    throw Error(Current.Position, "expected NULL");
                }
                index++;
                return new IsNullNode(left, negated);
            }

            var not = false;
            // NOT is taken here only when LIKE, ILIKE or IN comes next. For "a NOT LIKE 'x'" the
            // NOT is consumed and the result is wrapped in a NotNode.
            if (IsKeyword("NOT") && (IsKeyword("LIKE", 1) || IsKeyword("ILIKE", 1) || IsKeyword("IN", 1)))
            {
                not = true;
                index++;
            }

            if (IsKeyword("LIKE") || IsKeyword("ILIKE"))
            {
                var ignoreCase = IsKeyword("ILIKE");
                index++;
                var pattern = ParseOperand();
                // The pattern must be a text literal; a number or a field after LIKE is rejected.
                if (pattern is not LiteralNode { Value: string text })
                {
                    throw Error(Current.Position, "LIKE needs a text pattern");
                }
                Node like = new LikeNode(left, text, ignoreCase);
                return not ? new NotNode(like) : like;
            }

            if (IsKeyword("IN"))
            {
                index++;
                Expect("(");
                // The list needs at least one value, so "IN ()" fails in ParseOperand on the ')'.
                // Fields are allowed in the list too.
                var values = new List<Operand> { ParseOperand() };
                while (IsSymbol(","))
                {
                    index++;
                    values.Add(ParseOperand());
                }
                Expect(")");
                Node @in = new InNode(left, values);
                return not ? new NotNode(@in) : @in;
            }

            if (not)
            {
                throw Error(Current.Position, "expected LIKE, ILIKE or IN after NOT");
            }

            // A field alone is a boolean test.
            return new CompareNode(left, "=", new LiteralNode(true));
        }

        /// <summary>
        /// TRUE, FALSE and NULL are checked before fields and without regard to case, so a field
        /// named like one of them is read as that literal.
        /// </summary>
        private Operand ParseOperand()
        {
            var token = Current;
            switch (token.Kind)
            {
                case TokenKind.String:
                    index++;
                    return new LiteralNode(token.Text);
                case TokenKind.Number:
                    index++;
                    // Every number becomes a double, read with the invariant culture so that '.'
                    // is always the decimal point.
                    if (!double.TryParse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                    {
                        throw Error(token.Position, $"invalid number '{token.Text}'");
                    }
                    return new LiteralNode(number);
                case TokenKind.Identifier:
                    index++;
                    if (string.Equals(token.Text, "TRUE", StringComparison.OrdinalIgnoreCase))
                    {
                        return new LiteralNode(true);
                    }
                    if (string.Equals(token.Text, "FALSE", StringComparison.OrdinalIgnoreCase))
                    {
                        return new LiteralNode(false);
                    }
                    if (string.Equals(token.Text, "NULL", StringComparison.OrdinalIgnoreCase))
                    {
                        return new LiteralNode(null);
                    }
                    // Rejects empty path segments such as "a..b" or "a.", which would otherwise
                    // produce an empty key.
                    if (token.Text.StartsWith('.') || token.Text.EndsWith('.') || token.Text.Contains(".."))
                    {
                        throw Error(token.Position, $"invalid field '{token.Text}'");
                    }
                    return new FieldNode(token.Text.Split('.'));
                default:
                    // For example "id =" ends here with "unexpected end of filter".
                    throw Error(token.Position, token.Kind == TokenKind.End ? "unexpected end of filter" : $"unexpected '{token.Text}'");
            }
        }
    }

    // ---------------------------------------------------------------- evaluation

    private abstract class Node
    {
        public abstract bool Evaluate(JsonObject unit);
    }

    /// <summary>
    /// Built only by Parse for a blank filter.
    /// </summary>
    private sealed class ConstantNode(bool value) : Node
    {
        public override bool Evaluate(JsonObject unit) => value;
    }

    private sealed class OrNode(Node left, Node right) : Node
    {
        /// <summary>
        /// || and &amp;&amp; short-circuit, so the right side is not evaluated when the left
        /// already decides the result.
        /// </summary>
        public override bool Evaluate(JsonObject unit) => left.Evaluate(unit) || right.Evaluate(unit);
    }

    private sealed class AndNode(Node left, Node right) : Node
    {
        public override bool Evaluate(JsonObject unit) => left.Evaluate(unit) && right.Evaluate(unit);
    }

    private sealed class NotNode(Node inner) : Node
    {
        public override bool Evaluate(JsonObject unit) => !inner.Evaluate(unit);
    }

    /// <summary>A field or a literal; yields the values it stands for (several for a path through a list).</summary>
    private abstract class Operand : Node
    {
        public abstract IEnumerable<object?> Values(JsonObject unit);

        /// <summary>
        /// Used as a predicate, an operand is true when any of its values is the boolean true; a
        /// string "true" does not count.
        /// </summary>
        public override bool Evaluate(JsonObject unit) => Values(unit).Any(v => v is true);
    }

    private sealed class LiteralNode(object? value) : Operand
    {
        public object? Value { get; } = value;

        /// <summary>
        /// A literal always yields exactly one value, which can be null.
        /// </summary>
        public override IEnumerable<object?> Values(JsonObject unit) => [Value];
    }

    private sealed class FieldNode(string[] path) : Operand
    {
        public override IEnumerable<object?> Values(JsonObject unit)
        {
            var found = new List<object?>();
            Collect(unit, 0, found);
            // An empty result becomes a single null, so a missing field behaves as NULL: IS NULL
            // sees only nulls, and every comparison with it fails.
            if (found.Count == 0)
            {
                found.Add(null);
            }
            return found;
        }

        private void Collect(JsonNode? node, int depth, List<object?> found)
        {
            // Arrays are expanded at any depth without using up a path segment. For "issues.code"
            // over issues [{code:'A'},{code:'B'}], the array sits at depth 1, each item is
            // searched for "code", and found becomes ['A', 'B'].
            if (node is JsonArray array)
            {
                foreach (var item in array)
                {
                    Collect(item, depth, found);
                }
                return;
            }
            // The path is used up, so whatever node is here becomes one value; an array at this
            // point was already expanded above into its elements.
            if (depth == path.Length)
            {
                found.Add(ToValue(node));
                return;
            }
            if (node is JsonObject obj)
            {
                // Keys match without regard to case, and the first matching property wins. A
                // scalar reached before the path ends adds nothing.
                var match = obj.FirstOrDefault(p => string.Equals(p.Key, path[depth], StringComparison.OrdinalIgnoreCase));
                if (match.Key != null)
                {
                    Collect(match.Value, depth + 1, found);
                }
            }
        }

        /// <summary>
        /// Tried in order: bool, then double, then string. Objects become their JSON text, and a
        /// JSON null or a missing node becomes null.
        /// </summary>
        private static object? ToValue(JsonNode? node)
        {
            if (node is JsonValue value)
            {
                if (value.TryGetValue<bool>(out var b))
                {
                    return b;
                }
                if (value.TryGetValue<double>(out var d))
                {
                    return d;
                }
                if (value.TryGetValue<string>(out var s))
                {
                    return s;
                }
            }
            return node?.ToJsonString();
        }
    }

    private sealed class CompareNode(Operand left, string op, Operand right) : Node
    {
        public override bool Evaluate(JsonObject unit)
        {
            // The right values are collected once, and any left/right pair that satisfies the
            // operator makes the predicate true. So "issues.code != 'X'" over ['X', 'Y'] is true,
            // because 'Y' differs from 'X'.
            var rights = right.Values(unit).ToList();
            return left.Values(unit).Any(l => rights.Any(r => Holds(Compare(l, r))));
        }

        /// <summary>
        /// A null comparison fails for every operator, including != and &lt;&gt;, so "x != 'a'" is
        /// false when x is missing.
        /// </summary>
        private bool Holds(int? comparison) => comparison is { } c && op switch
        {
            "=" or "==" => c == 0,
            "!=" or "<>" => c != 0,
            "<" => c < 0,
            "<=" => c <= 0,
            ">" => c > 0,
            ">=" => c >= 0,
            _ => false,
        };
    }

    /// <summary>Compares two values; null when either is NULL or they cannot be compared.</summary>
    private static int? Compare(object? left, object? right)
    {
        // A number is compared as a number when the other side also reads as one, so 5 = '05'
        // gives 5.0 against 5.0, which is 0. A bool on either side needs both sides to be bools or
        // "true"/"false" text; otherwise the result is null. Next come dates, then text compared
        // without regard to case.
        if (left is null || right is null)
        {
            return null;
        }
        if (left is double ld && TryNumber(right, out var rd))
        {
            return ld.CompareTo(rd);
        }
        if (right is double rd2 && TryNumber(left, out var ld2))
        {
            return ld2.CompareTo(rd2);
        }
        if (left is bool lb || right is bool)
        {
            return TryBool(left, out lb) && TryBool(right, out var rb) ? lb.CompareTo(rb) : null;
        }
        var ls = left.ToString()!;
        var rs = right.ToString()!;
        // "2025-01-01" and "2025-01-01T00:00:00Z" compare equal, because text without an offset is
        // read as UTC.
        if (TryDate(ls, out var ldate) && TryDate(rs, out var rdate))
        {
            return ldate.CompareTo(rdate);
        }
        return string.Compare(ls, rs, StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryNumber(object value, out double number)
    {
        if (value is double d)
        {
            number = d;
            return true;
        }
        // Text is parsed with the invariant culture, as in ParseOperand.
        return double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    private static bool TryBool(object value, out bool result)
    {
        if (value is bool b)
        {
            result = b;
            return true;
        }
        return bool.TryParse(value.ToString(), out result);
    }

    /// <summary>
    /// Only text that starts like 2025-01-01 is tried as a date. Other text stays text, even if
    /// DateTimeOffset could read it.
    /// </summary>
    private static readonly Regex DateShape = new(@"^\d{4}-\d{2}-\d{2}", RegexOptions.CultureInvariant);

    private static bool TryDate(string text, out DateTimeOffset date)
    {
        date = default;
        return DateShape.IsMatch(text)
            && DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date);
    }

    private sealed class IsNullNode(Operand operand, bool negated) : Node
    {
        public override bool Evaluate(JsonObject unit)
        {
            // Over a list, IS NULL holds only when every value is null. An array item that lacks
            // the field adds no value, so ['A' plus one item without code] gives ['A'] and IS NULL
            // is false.
            var isNull = operand.Values(unit).All(v => v is null);
            return negated ? !isNull : isNull;
        }
    }

    private sealed class InNode(Operand operand, List<Operand> candidates) : Node
    {
        public override bool Evaluate(JsonObject unit)
        {
            // A field in the list adds all of its values. Equality goes through Compare, so
            // 'TABLE' IN ('table') matches, and a NULL in the list never matches. NOT IN on a
            // missing field is therefore true, unlike !=.
            var values = candidates.SelectMany(c => c.Values(unit)).ToList();
            return operand.Values(unit).Any(v => values.Any(c => Compare(v, c) == 0));
        }
    }

    private sealed class LikeNode : Node
    {
        private readonly Operand operand;
        private readonly Regex regex;

        /// <summary>
        /// The pattern is turned into an anchored regex once, at parse time. '%sales%' becomes
        /// ^.*sales.*$, and other characters are escaped so that '.' or '*' match only themselves.
        /// Singleline lets % match across line breaks.
        /// </summary>
        public LikeNode(Operand operand, string pattern, bool ignoreCase)
        {
            this.operand = operand;
            var sb = new StringBuilder("^");
            foreach (var c in pattern)
            {
                sb.Append(c switch
                {
                    '%' => ".*",
                    '_' => ".",
                    _ => Regex.Escape(c.ToString()),
                });
            }
            sb.Append('$');
            var options = RegexOptions.Singleline | RegexOptions.CultureInvariant;
            regex = new Regex(sb.ToString(), ignoreCase ? options | RegexOptions.IgnoreCase : options);
        }

        /// <summary>
        /// Null values never match. Bools are tested as "true" or "false", and numbers as invariant
        /// text, so 1.5 is matched as "1.5".
        /// </summary>
        public override bool Evaluate(JsonObject unit) =>
            operand.Values(unit).Any(v => v is not null && regex.IsMatch(v is bool b ? (b ? "true" : "false") : Convert.ToString(v, CultureInfo.InvariantCulture)!));
    }
}
