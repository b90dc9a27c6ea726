using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.Utils
{
    /// <summary>
    /// A connection's file name expression, parsed once and then reused to derive the formats that the rest of the
    /// conversion needs from the same expression: the static file name (when every variable has a design value), the
    /// file name and path evaluated off an assessment, and the Jinja rendering for the model body. Parsing it in one
    /// place keeps those views consistent — they all see the same variables and the same treatment of an escape.
    /// It only recognises literal concatenation, variable substitution and REPLACE: an expression it cannot fully
    /// account for is left null by <see cref="TryCreate"/> and the caller falls back to its plain substitution.
    /// </summary>
    public sealed class SsisFileNameExpression
    {
        private const string ReplaceFunctionName = "REPLACE";
        private const string ShortFormNamespace = "User";
        private static readonly char[] PathSeparators = [ '\\', '/' ];

        /// <summary>The Jinja expression that keeps only a file's name: the received table name, unquoted, split on its path separators and taken last.</summary>
        public const string JinjaBaseName = ".replace('\\\\', '/').split('/') | last";

        // The grammar of a file-name expression, as an abstract syntax tree:
        //
        //   concatenation := operand ( "+" operand )*
        //   operand       := literal | variable | replace | "(" concatenation ")"
        //   literal       := '"' character* '"'          (\" and \\ are the only escapes)
        //   variable      := '@[' <name> ']'             (short form '@Name' is one too, canonicalised to '@[User::Name]')
        //   replace       := 'REPLACE' '(' concatenation ',' concatenation ',' concatenation ')'
        //
        // A concatenation with one operand collapses to that operand; a 'REPLACE' whose search is the empty literal
        // is rejected.

        private readonly Node root;

        private readonly Node fileName;

        private SsisFileNameExpression(string expression, Node root, Node fileName)
        {
            Expression = expression;
            this.root = root;
            this.fileName = fileName;
        }

        /// <summary>The expression as written in the design, verbatim.</summary>
        public string Expression { get; }

        /// <summary>The file name with every variable substituted, when every variable has a design value: <c>Archivo_20250506.csv</c>. Null as soon as one variable remains.</summary>
        public string? StaticFileName => Variables(fileName).Any() ? null : Evaluate(fileName, _ => null);

        /// <summary>The part of the expression that yields the file's name, with every variable as written: <c>"file_" + @[User::Extension]</c>.</summary>
        public string FileNameSource => fileName.Text;

        /// <summary>The @[Namespace::Variable] references in the expression, in first-use order and without repeats.</summary>
        public IReadOnlyList<string> VariableTokens
        {
            get
            {
                List<string> tokens = [];
                // Tokens are deduplicated ignoring case, and the first spelling met is the one
                // kept.
                tokens.AddRange(Variables(root).Distinct(StringComparer.OrdinalIgnoreCase));
                return tokens.AsReadOnly();
            }
        }

        /// <summary>Parses a file-name expression; false when it cannot be parsed to the end, points at external storage, or yields no file name.</summary>
        public static bool TryCreate(
            string expression,
            Func<string, string?> designValue,
            [NotNullWhen(true)] out SsisFileNameExpression? fileName)
        {
            fileName = null;
            if (string.IsNullOrWhiteSpace(expression))
            {
                return false;
            }

            int index = 0;
            if (!TryParseConcatenation(expression, ref index, out Node? root))
            {
                return false;
            }

            SkipWhitespace(expression, ref index);
            if (index != expression.Length)
            {
                return false;
            }

            // An expression pointing at external storage is left to the caller.
            if (LandStageNaming.IsExternalStorageUri(Evaluate(root, designValue) ?? LeadingLiteral(root)))
            {
                return false;
            }

            // A null kept node means nothing is left of the name, for example an expression that
            // ends in a folder literal. That counts as no file name.
            if (!TryReduce(root, designValue, out Node? kept, out _) || kept == null)
            {
                return false;
            }

            fileName = new SsisFileNameExpression(expression, root, kept);
            return true;
        }

        /// <summary>The file name's Jinja expression, to be applied by the caller to the received table name.</summary>
        public string RenderJinja(Func<string, string?> renderVariable)
        {
            string? fileName = StaticFileName;
            if (fileName != null)
            {
                return QuoteJinja(fileName);
            }

            // The rendered Jinja receiver is parenthesised when it is a concatenation.
            // JinjaBaseName then strips the directory, because a variable kept in the name may
            // still carry a path at run time.
            return Receiver(this.fileName, renderVariable) + JinjaBaseName;
        }

        /// <summary>The file's name, off an assessment that has resolved every variable; null when one remains.</summary>
        public string? EvaluateFileName(Func<string, string?> value)
        {
            string? evaluated = Evaluate(fileName, value);
            // Only what follows the last separator is kept. When there is no separator,
            // LastIndexOfAny gives -1, so the whole value is kept.
            return evaluated == null ? null : evaluated[(evaluated.LastIndexOfAny(PathSeparators) + 1)..];
        }

        /// <summary>The whole path, off an assessment; null when a variable remains.</summary>
        public string? EvaluatePath(Func<string, string?> value) => Evaluate(root, value);

        /// <summary>
        /// The parts that make up the file's name, read from the end. A literal holding a separator ends the name and
        /// keeps only what follows its last separator. A variable is dropped when its design value is a folder — a
        /// trailing separator settles it — and kept otherwise; it ends the name when it has no design value or its
        /// value holds a separator.
        /// </summary>
        private static bool TryReduce(Node node, Func<string, string?> designValue, out Node? kept, out bool endsFileName)
        {
            kept = null;
            endsFileName = false;
            switch (node)
            {
                case LiteralNode literal:
                    // For "C:\\out\\file_" the last separator leaves "file_" as the kept tail. A
                    // literal that ends in a separator, such as "C:\\out\\", ends the name and
                    // keeps nothing.
                    int separator = literal.Value.LastIndexOfAny(PathSeparators);
                    endsFileName = separator >= 0;
                    if (!endsFileName)
                    {
                        kept = literal;
                    }
                    else if (separator < literal.Value.Length - 1)
                    {
                        string tail = literal.Value[(separator + 1)..];
                        // The tail gets fresh SSIS quoting so that its Text stays a valid
                        // expression and FileNameSource can be read back.
                        kept = new LiteralNode(tail, QuoteSsis(tail));
                    }

                    return true;

                case VariableNode variable:
                    string? value = designValue(variable.Token);
                    // A variable with no design value ends the name, since it could hold a whole
                    // path; the same holds for a value with a separator in it. The variable is
                    // still kept unless its value ends in a separator.
                    endsFileName = value == null || value.IndexOfAny(PathSeparators) >= 0;
                    if (!IsFolder(value))
                    {
                        kept = variable;
                    }

                    return true;

                case ConcatNode concat:
                    return TryReduceConcatenation(concat, designValue, out kept, out endsFileName);

                // A REPLACE is reduced through its source only when its search and replacement are
                // literals with no separator. Such a REPLACE cannot add or remove a separator, so
                // the source's split point still holds after the replacement.
                case ReplaceNode replace when IsSeparatorFreeLiteral(replace.Search) && IsSeparatorFreeLiteral(replace.Replacement):
                    if (!TryReduce(replace.Source, designValue, out Node? source, out endsFileName))
                    {
                        return false;
                    }

                    if (ReferenceEquals(source, replace.Source))
                    {
                        kept = replace;
                    }
                    else if (source != null)
                    {
                        // The Text is rebuilt from the reduced source, so FileNameSource shows
                        // only the part of the source that names the file.
                        kept = new ReplaceNode(source, replace.Search, replace.Replacement, $"{ReplaceFunctionName}({source.Text}, {replace.Search.Text}, {replace.Replacement.Text})");
                    }

                    return true;

                default:
                    // A REPLACE whose search or replacement is not a separator-free literal is kept whole, unless one
                    // of its variables is a folder.
                    if (Variables(node).Any(token => IsFolder(designValue(token))))
                    {
                        return false;
                    }

                    string? whole = Evaluate(node, designValue);
                    endsFileName = whole == null || whole.IndexOfAny(PathSeparators) >= 0;
                    kept = node;
                    return true;
            }
        }

        private static bool TryReduceConcatenation(ConcatNode concat, Func<string, string?> designValue, out Node? kept, out bool endsFileName)
        {
            kept = null;
            endsFileName = false;
            List<Node> parts = [];

            // Fold the name's own ending: once a part ends the file's name, the parts written before it are the
            // directory, so folding stops where it has reached.
            for (int index = concat.Operands.Count - 1; index >= 0 && !endsFileName; index--)
            {
                if (!TryReduce(concat.Operands[index], designValue, out Node? part, out endsFileName))
                {
                    return false;
                }

                if (part != null)
                {
                    // Each part goes in at the front so the kept parts stay in written order even
                    // though they are reached back to front.
                    parts.Insert(0, part);
                }
            }

            if (parts.Count == 1)
            {
                kept = parts[0];
            }
            else if (parts.Count > 1)
            {
                kept = new ConcatNode(parts, string.Join(" + ", parts.Select(part => part.Text)));
            }

            return true;
        }

        private static bool IsFolder(string? value) =>
            value != null && value.Length >= 1 && (value[^1] == '\\' || value[^1] == '/');

        private static bool IsSeparatorFreeLiteral(Node node) =>
            node is LiteralNode literal && literal.Value.IndexOfAny(PathSeparators) < 0;

        private static string? LeadingLiteral(Node node) => node switch
        {
            LiteralNode literal => literal.Value,
            // A concatenation leads with its first operand, when that operand is a literal.
            ConcatNode { Operands: [LiteralNode leading, ..] } => leading.Value,
            _ => null
        };

        private static IEnumerable<string> Variables(Node node) => node switch
        {
            VariableNode variable => [variable.Token],
            ReplaceNode replace => [.. Variables(replace.Source), .. Variables(replace.Search), .. Variables(replace.Replacement)],
            ConcatNode concat => concat.Operands.SelectMany(Variables),
            _ => []
        };

        private static string? Evaluate(Node node, Func<string, string?> value) => node switch
        {
            LiteralNode literal => literal.Value,
            VariableNode variable => value(variable.Token),
            ReplaceNode replace => EvaluateReplace(replace, value),
            ConcatNode concat => EvaluateConcatenation(concat, value),
            _ => null
        };

        private static string Render(Node node, Func<string, string?> renderVariable) => node switch
        {
            LiteralNode literal => QuoteJinja(literal.Value),
            VariableNode variable => renderVariable(variable.Token),
            ReplaceNode replace => $"{Receiver(replace.Source, renderVariable)}.replace({Render(replace.Search, renderVariable)}, {Render(replace.Replacement, renderVariable)})",
            ConcatNode concat => string.Join(" ~ ", concat.Operands.Select(part => Render(part, renderVariable))),
            _ => string.Empty
        };

        /// <summary>A filter's receiver: a concatenation is parenthesised, since <c>.replace()</c> binds to its last operand.</summary>
        private static string Receiver(Node node, Func<string, string?> renderVariable) =>
            node is ConcatNode ? $"({Render(node, renderVariable)})" : Render(node, renderVariable);

        /// <summary>The value a REPLACE assesses to; null when one of its parts cannot be assessed.</summary>
        private static string? EvaluateReplace(ReplaceNode replace, Func<string, string?> value)
        {
            string? source = Evaluate(replace.Source, value);
            string? search = Evaluate(replace.Search, value);
            string? replacement = Evaluate(replace.Replacement, value);
            if (source == null || search == null || replacement == null)
            {
                return null;
            }

            // An empty search leaves the source unchanged.
            return search.Length == 0 ? source : source.Replace(search, replacement, StringComparison.Ordinal);
        }

        private static string? EvaluateConcatenation(ConcatNode concat, Func<string, string?> value)
        {
            StringBuilder builder = new();

            foreach (Node operand in concat.Operands)
            {
                string? part = Evaluate(operand, value);
                if (part == null)
                {
                    return null;
                }

                builder.Append(part);
            }

            return builder.ToString();
        }

        private static string QuoteJinja(string value) =>
            "'" + value.Replace("\\", "\\\\", StringComparison.Ordinal).Replace("'", "\\'", StringComparison.Ordinal) + "'";

        private static string QuoteSsis(string value) =>
            "\"" + value.Replace("\\", "\\\\", StringComparison.Ordinal).Replace("\"", "\\\"", StringComparison.Ordinal) + "\"";

        /// <summary>Parses a concatenation at the index, leaving it after the last operand it consumed.</summary>
        private static bool TryParseConcatenation(string expression, ref int index, [NotNullWhen(true)] out Node? node)
        {
            node = null;
            int start = index;
            List<Node> operands = [];
            while (true)
            {
                if (!TryParseOperand(expression, ref index, out Node? operand))
                {
                    return false;
                }

                // A parenthesised concatenation is flattened into this one, so folding and
                // rendering see a single list of operands. "a" + ("b" + "c") has three operands.
                if (operand is ConcatNode nested)
                {
                    operands.AddRange(nested.Operands);
                }
                else
                {
                    operands.Add(operand);
                }

                SkipWhitespace(expression, ref index);
                if (index >= expression.Length || expression[index] != '+')
                {
                    break;
                }

                index++;
            }

            if (operands.Count == 1)
            {
                node = operands[0];
                return true;
            }

            // The Text covers the source span from the first operand to the last one it consumed,
            // with surrounding whitespace trimmed.
            node = new ConcatNode(operands, expression[start..index].Trim());
            return true;
        }

        /// <summary>One operand: a literal, a variable, REPLACE, or a parenthesised concatenation.</summary>
        private static bool TryParseOperand(string expression, ref int index, [NotNullWhen(true)] out Node? node)
        {
            node = null;
            SkipWhitespace(expression, ref index);
            if (index >= expression.Length)
            {
                return false;
            }

            int start = index;
            char character = expression[index];
            if (character == '(')
            {
                index++;
                return TryParseConcatenation(expression, ref index, out node)
                    && TryConsume(expression, ref index, ')');
            }

            if (character == '"')
            {
                if (!TryReadLiteral(expression, ref index, out string value))
                {
                    return false;
                }

                node = new LiteralNode(value, expression[start..index]);
                return true;
            }

            if (character == '@')
            {
                return TryReadVariable(expression, ref index, out node);
            }

            string name = ReadName(expression, ref index);
            // Any bare name other than REPLACE, in any case, fails the parse. That includes an
            // empty name at an unexpected character.
            if (!string.Equals(name, ReplaceFunctionName, StringComparison.OrdinalIgnoreCase)
                || !TryConsume(expression, ref index, '(')
                    || !TryParseConcatenation(expression, ref index, out Node? source)
                    || !TryConsume(expression, ref index, ',')
                    || !TryParseConcatenation(expression, ref index, out Node? search)
                    || !TryConsume(expression, ref index, ',')
                    || !TryParseConcatenation(expression, ref index, out Node? replacement)
                    || !TryConsume(expression, ref index, ')'))
            {
                return false;
            }

            // An empty search string is not supported.
            if (search is LiteralNode { Value.Length: 0 })
            {
                return false;
            }

            node = new ReplaceNode(source, search, replacement, expression[start..index]);
            return true;
        }

        /// <summary>Reads a variable reference; the full form is kept exactly as written, the short form is canonicalised.</summary>
        private static bool TryReadVariable(string expression, ref int index, [NotNullWhen(true)] out Node? node)
        {
            node = null;
            int start = index;
            index++;

            if (index < expression.Length && expression[index] == '[')
            {
                // The full form runs to the first ']', whatever lies between the brackets. Its
                // token is kept verbatim, so two spellings of one variable stay distinct tokens.
                int end = expression.IndexOf(']', index);
                if (end < 0)
                {
                    return false;
                }

                index = end + 1;
                string token = expression[start..index];
                node = new VariableNode(token, token);
                return true;
            }

            string name = ReadName(expression, ref index);
            if (name.Length == 0)
            {
                return false;
            }

            // The short form is only read as letters, digits and underscores. For @Ext the token
            // is @[User::Ext], while Text stays "@Ext".
            string canonical = $"@[{ShortFormNamespace}::{name}]";
            node = new VariableNode(canonical, expression[start..index]);
            return true;
        }

        /// <summary>Reads an expression literal to its end; <c>\"</c> and <c>\\</c> are the only escapes, any other backslash fails the read.</summary>
        private static bool TryReadLiteral(string expression, ref int index, out string literal)
        {
            literal = string.Empty;
            StringBuilder value = new();
            index++;
            while (index < expression.Length)
            {
                char character = expression[index];
                if (character == '"')
                {
                    index++;
                    literal = value.ToString();
                    return true;
                }

                if (character == '\\')
                {
                    if (index + 1 < expression.Length
                        && (expression[index + 1] == '"' || expression[index + 1] == '\\'))
                    {
                        value.Append(expression[index + 1]);
                        index += 2;
                        continue;
                    }

                    // Any other escape is rejected, so that an unknown escape is never read back
                    // as a different value.
                    return false;
                }

                value.Append(character);
                index++;
            }

            // The input ran out before the closing quote.
            return false;
        }

        private static string ReadName(string expression, ref int index)
        {
            int start = index;
            while (index < expression.Length && (char.IsLetterOrDigit(expression[index]) || expression[index] == '_'))
            {
                index++;
            }

            return expression[start..index];
        }

        private static bool TryConsume(string expression, ref int index, char expected)
        {
            SkipWhitespace(expression, ref index);
            if (index >= expression.Length || expression[index] != expected)
            {
                return false;
            }

            index++;
            return true;
        }

        private static void SkipWhitespace(string expression, ref int index)
        {
            while (index < expression.Length && char.IsWhiteSpace(expression[index]))
            {
                index++;
            }
        }

        private abstract record Node(string Text);

        /// <summary>A quoted literal; <see cref="Value"/> is the inside of the quotes, with its escapes resolved.</summary>
        private sealed record LiteralNode(string Value, string Text) : Node(Text);

        /// <summary>A variable reference, in canonical form so that a repeated one is recognised as such.</summary>
        private sealed record VariableNode(string Token, string Text) : Node(Text);

        private sealed record ReplaceNode(Node Source, Node Search, Node Replacement, string Text) : Node(Text);

        private sealed record ConcatNode(IReadOnlyList<Node> Operands, string Text) : Node(Text);
    }
}
