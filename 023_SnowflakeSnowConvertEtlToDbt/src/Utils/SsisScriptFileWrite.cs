/*
 * Recognizes the first File.WriteAllText call in an SSIS Script task's C# source and turns its
 * path and content arguments into lists of SsisScriptTextPart segments: literals, package-variable
 * references, newlines, timestamps and variable-driven string ternaries. TryParse finds the call
 * and splits its arguments with a quote-aware scanner. It then inlines simple local declarations
 * whose right side mentions Path.Combine or Dts.Variables, and it requires the path argument to be
 * a Path.Combine call. Path.Combine arguments, including nested calls, are joined with "/"
 * literals after an optional leading root is dropped, and backslashes in their literals become
 * forward slashes. Content is split on top-level '+' and each term is classified by ParseTerm; a
 * term that fits no shape is left out of the parts and recorded as raw text. The character
 * scanners each track regular and verbatim string literals, so quotes, commas, parentheses, colons
 * and '+' inside literals are not treated as syntax.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

using System.Text.RegularExpressions;

/// <summary>
/// One segment of a File.WriteAllText content expression or a root-path term.
/// </summary>
public sealed class SsisScriptTextPart
{
    /// <summary>
    /// Instances come only from the factories below, which fix what each field means per kind:
    /// NewLine always stores "\n" as Text, Variable and Timestamp store an empty Text, and
    /// Conditional keeps the true branch in Text, the false branch in FalseText and the tested
    /// variable in VariableName.
    /// </summary>
    private SsisScriptTextPart(
        SsisScriptTextPartKind kind,
        string text,
        string? variableName,
        string? falseText)
    {
        Kind = kind;
        Text = text;
        VariableName = variableName;
        FalseText = falseText;
    }

    /// <summary>The shape of this part (literal, variable reference, newline, timestamp or conditional).</summary>
    public SsisScriptTextPartKind Kind { get; }

    /// <summary>Literal text or the true branch of a conditional part.</summary>
    public string Text { get; }

    /// <summary>Package variable name when <see cref="Kind"/> is Variable.</summary>
    public string? VariableName { get; }

    /// <summary>False branch text for a boolean conditional.</summary>
    public string? FalseText { get; }

    /// <summary>Literal part.</summary>
    public static SsisScriptTextPart Literal(string text) => new(SsisScriptTextPartKind.Literal, text, null, null);

    /// <summary>Variable reference part.</summary>
    public static SsisScriptTextPart Variable(string variableName) => new(SsisScriptTextPartKind.Variable, string.Empty, variableName, null);

    /// <summary>Environment.NewLine part.</summary>
    public static SsisScriptTextPart NewLine() => new(SsisScriptTextPartKind.NewLine, "\n", null, null);

    /// <summary>DateTime.Now part.</summary>
    public static SsisScriptTextPart Timestamp() => new(SsisScriptTextPartKind.Timestamp, string.Empty, null, null);

    /// <summary>Boolean ternary with string literals.</summary>
    public static SsisScriptTextPart Conditional(string variableName, string whenTrue, string whenFalse) =>
        new(SsisScriptTextPartKind.Conditional, whenTrue, variableName, whenFalse);
}

/// <summary>
/// Parsed File.WriteAllText with statically analyzable path root and content.
/// </summary>
public sealed class SsisScriptFileWrite
{
    /// <summary>Relative path segments after the root expression (variable refs and literals).</summary>
    public IReadOnlyList<SsisScriptTextPart> RelativePath { get; init; } = Array.Empty<SsisScriptTextPart>();

    /// <summary>Content segments in evaluation order.</summary>
    public IReadOnlyList<SsisScriptTextPart> Content { get; init; } = Array.Empty<SsisScriptTextPart>();

    /// <summary>Identifiers that blocked or partially blocked static translation.</summary>
    public IReadOnlyList<string> UntranslatedTerms { get; init; } = Array.Empty<string>();
}

/// <summary>
/// Parses File.WriteAllText calls whose path argument is a Path.Combine expression. Terms the walk cannot
/// classify are surfaced through <see cref="SsisScriptFileWrite.UntranslatedTerms"/> instead of guessed at.
/// A leading root argument (a bare identifier or a single Dts.Variables reference) is left out of the
/// relative path.
/// </summary>
public static class SsisScriptFileWriteParser
{
    /// <summary>
    /// Captures only the declared name up to the '='; the right-hand side is read separately by
    /// TryReadUntilSemicolon from the end of the match. For example, "string outDir = ..." captures
    /// outDir, while a declaration with any other type keyword is not matched.
    /// </summary>
    private static readonly Regex SimpleLocalDeclaration = new(
        @"\b(?:var|string|int|bool|long|decimal)\s+(?<name>[A-Za-z_][A-Za-z0-9_]*)\s*=",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <param name="source">The C# script source.</param>
    /// <returns>The parsed write, or null when no analyzable file write is found.</returns>
    public static SsisScriptFileWrite? TryParse(string source)
    {
        // Null or empty source yields null rather than an exception.
        if (string.IsNullOrEmpty(source))
        {
            return null;
        }

        // Only the first occurrence is analyzed; any later File.WriteAllText calls in the same
        // source are ignored. The search is ordinal, so the casing must match exactly.
        var anchor = source.IndexOf("File.WriteAllText", StringComparison.Ordinal);
        if (anchor < 0)
        {
            return null;
        }

        // Whitespace is allowed between the method name and '('; any other character there makes
        // the whole parse return null.
        var openParen = SkipWhitespace(source, anchor + "File.WriteAllText".Length);
        if (openParen >= source.Length || source[openParen] != '(')
        {
            return null;
        }

        // Fewer than two arguments fails; an empty call "()" yields one empty argument and so
        // fails here as well. Only the first two arguments are used, so any further argument is
        // ignored.
        if (!TryReadArguments(source, openParen, out var arguments) || arguments.Count < 2)
        {
            return null;
        }

        // Locals are gathered from the whole source, including declarations that appear after the
        // write call.
        var locals = CollectSimpleLocals(source);
        // Inlining runs first so that a call such as File.WriteAllText(outPath, text), where
        // outPath holds a Path.Combine, still reaches ParsePathCombine. If the path is not a
        // Path.Combine even after inlining, the result is null whatever the content holds.
        var relativePath = ParsePathCombine(InlineSimpleLocals(arguments[0], locals), out var pathUnknown);
        if (relativePath is null)
        {
            return null;
        }

        // Content terms are gathered separately and appended afterwards, so UntranslatedTerms
        // lists every path term before every content term.
        var contentUnknown = new List<string>();
        var content = ParseConcatenation(InlineSimpleLocals(arguments[1], locals), contentUnknown);
        pathUnknown.AddRange(contentUnknown);
        return new SsisScriptFileWrite
        {
            RelativePath = relativePath,
            Content = content,
            UntranslatedTerms = pathUnknown
        };
    }

    /// <summary>
    /// Returns null unless the expression is a Path.Combine call with at least two arguments; also
    /// used recursively for nested calls.
    /// </summary>
    private static IReadOnlyList<SsisScriptTextPart>? ParsePathCombine(string pathExpression, out List<string> unknown)
    {
        // Assigned before any early return, so callers can always merge the list even when the
        // result is null.
        unknown = [];
        var trimmed = pathExpression.Trim();
        const string rootExpression = "Path.Combine";
        // The expression must begin with Path.Combine once trimmed; a leading cast or other prefix
        // causes null.
        if (!trimmed.StartsWith(rootExpression, StringComparison.Ordinal))
        {
            return null;
        }

        var openParen = SkipWhitespace(trimmed, rootExpression.Length);
        if (openParen >= trimmed.Length || trimmed[openParen] != '(')
        {
            return null;
        }

        if (!TryReadArguments(trimmed, openParen, out var arguments) || arguments.Count < 2)
        {
            return null;
        }

        var parts = new List<SsisScriptTextPart>();
        // A leading root is skipped, so the parts start at the second argument. Trace:
        // Path.Combine(Dts.Variables["User::Root"].Value.ToString(), "out", "a.csv") drops the
        // root, adds "out" with no separator because parts is empty, then adds "/" and "a.csv",
        // giving [out, /, a.csv].
        var first = arguments.Count > 0 && IsLeadingRoot(arguments[0]) ? 1 : 0;
        for (var index = first; index < arguments.Count; index++)
        {
            AppendPathArgument(arguments[index], parts, unknown);
        }

        // Text after the closing parenthesis is kept: a '+' suffix is appended to the path and
        // anything else, such as a chained call, is reported as untranslated.
        var closeParen = openParen + arguments.Sum(argument => argument.Length) + arguments.Count;
        // The closing parenthesis index is rebuilt from the raw argument lengths: after '(' come
        // all argument characters plus count-1 commas, so ')' sits at openParen + sum + count. For
        // "Path.Combine(a,b)" that is 12 + 2 + 2 = 16.
        var trailing = trimmed[(closeParen + 1)..].Trim();
        if (trailing.Length > 0)
        {
            if (trailing[0] == '+')
            {
                // The suffix is appended with no "/" separator, so Path.Combine(root, "out") +
                // ".csv" gives [out, .csv].
                parts.AddRange(NormalizePathSeparators(ParseConcatenation(trailing[1..], unknown)));
            }
            else
            {
                // The whole trailing text is recorded as a single untranslated term.
                unknown.Add(trailing);
            }
        }

        return parts;
    }

    /// <summary>
    /// Each Path.Combine argument is tried first as a nested Path.Combine; the nested call's
    /// unknown terms are merged even when it returns null, in which case that list is empty.
    /// </summary>
    private static void AppendPathArgument(string argument, List<SsisScriptTextPart> parts, List<string> unknown)
    {
        var nested = ParsePathCombine(argument, out var nestedUnknown);
        unknown.AddRange(nestedUnknown);
        if (nested is not null)
        {
            // A nested call that produced no parts, for example because all of its terms were
            // untranslated, contributes nothing and adds no separator.
            if (nested.Count == 0)
            {
                return;
            }

            // A separator goes only between segments, so the relative path never starts with "/".
            if (parts.Count > 0)
            {
                parts.Add(SsisScriptTextPart.Literal("/"));
            }

            parts.AddRange(nested);
            return;
        }

        // Not a nested Path.Combine, so the argument is treated as a '+' concatenation of terms.
        if (parts.Count > 0)
        {
            parts.Add(SsisScriptTextPart.Literal("/"));
        }

        parts.AddRange(NormalizePathSeparators(ParseConcatenation(argument, unknown)));
    }

    /// <summary>
    /// Treats the argument as a root when it is a bare identifier, such as a name with no matching
    /// collected local, or a single Dts.Variables reference with no nested Path.Combine and no '+'
    /// outside literals. For example, Dts.Variables["User::Base"].Value + "\\x" is not a root and
    /// is kept in the path.
    /// </summary>
    private static bool IsLeadingRoot(string argument)
    {
        var trimmed = argument.Trim();
        if (IsBareIdentifier(trimmed))
        {
            return true;
        }

        return trimmed.Contains("Dts.Variables[", StringComparison.Ordinal)
               && !trimmed.Contains("Path.Combine", StringComparison.Ordinal)
               && !ContainsPlusOutsideStrings(trimmed);
    }

    /// <summary>
    /// Uses char.IsLetter and char.IsLetterOrDigit, so Unicode letters count; an empty string or
    /// any dotted text such as "a.b" is not a bare identifier.
    /// </summary>
    private static bool IsBareIdentifier(string text)
    {
        if (text.Length == 0 || (!char.IsLetter(text[0]) && text[0] != '_'))
        {
            return false;
        }

        for (var index = 1; index < text.Length; index++)
        {
            if (!char.IsLetterOrDigit(text[index]) && text[index] != '_')
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Lazily replaces backslashes with forward slashes in literal parts only; other parts pass
    /// through unchanged. For example, the verbatim literal @"logs\daily" becomes "logs/daily".
    /// </summary>
    private static IEnumerable<SsisScriptTextPart> NormalizePathSeparators(IReadOnlyList<SsisScriptTextPart> parts)
    {
        foreach (var part in parts)
        {
            if (part.Kind == SsisScriptTextPartKind.Literal)
            {
                yield return SsisScriptTextPart.Literal(part.Text.Replace('\\', '/'));
            }
            else
            {
                yield return part;
            }
        }
    }

    /// <summary>
    /// Empty terms, such as those left by a trailing '+', are skipped silently; any other term
    /// ParseTerm rejects is recorded in its trimmed form and left out of the result.
    /// </summary>
    private static IReadOnlyList<SsisScriptTextPart> ParseConcatenation(string expression, List<string> unknown)
    {
        var parts = new List<SsisScriptTextPart>();
        foreach (var term in SplitOnPlus(expression))
        {
            var part = ParseTerm(term.Trim());
            if (part is null)
            {
                var rawTerm = term.Trim();
                if (rawTerm.Length > 0)
                {
                    unknown.Add(rawTerm);
                }

                continue;
            }

            parts.Add(part);
        }

        return parts;
    }

    /// <summary>
    /// The checks run in a fixed order: a whole-term literal wins first, so a literal whose text
    /// mentions DateTime.Now stays a literal, and NewLine is tested before Timestamp.
    /// </summary>
    private static SsisScriptTextPart? ParseTerm(string term)
    {
        if (term.Length == 0)
        {
            return null;
        }

        if (TryReadStringLiteral(term, out var literal) && literal is not null)
        {
            return SsisScriptTextPart.Literal(literal);
        }

        // Matching is by substring, so the whole term becomes one newline part whatever surrounds
        // the match.
        if (term.Contains("Environment.NewLine", StringComparison.Ordinal))
        {
            return SsisScriptTextPart.NewLine();
        }

        if (term.Contains("DateTime.Now", StringComparison.Ordinal))
        {
            // Any suffix such as .ToString("yyyyMMdd") still yields a Timestamp part; the part has
            // no field that holds the format.
            return SsisScriptTextPart.Timestamp();
        }

        // One outer layer of parentheses is removed so that (flag ? "a" : "b") is recognized; with
        // two layers, the '?' remains inside parentheses and the ternary is not found.
        if (TryReadTernary(StripOneBalancedWrapper(term), out var conditional) && conditional is not null)
        {
            return conditional;
        }

        // Checked last, so any remaining term holding a Dts.Variables reference becomes a variable
        // part; for example, Dts.Variables["User::Name"].Value.ToString() yields User_Name.
        if (TryReadVariable(term, out var variableName) && variableName is not null)
        {
            return SsisScriptTextPart.Variable(variableName);
        }

        return null;
    }

    /// <summary>
    /// Builds a map from local name to the trimmed right-hand side, used by InlineSimpleLocals.
    /// </summary>
    private static Dictionary<string, string> CollectSimpleLocals(string source)
    {
        var locals = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (Match declaration in SimpleLocalDeclaration.Matches(source))
        {
            // A declaration with no following semicolon outside a literal is skipped.
            if (!TryReadUntilSemicolon(source, declaration.Index + declaration.Length, out var rhs))
            {
                continue;
            }

            // Locals whose value mentions neither Path.Combine nor Dts.Variables are not collected
            // and stay as plain identifiers in the arguments.
            if (!rhs.Contains("Path.Combine", StringComparison.Ordinal)
                && !rhs.Contains("Dts.Variables[", StringComparison.Ordinal))
            {
                continue;
            }

            // A later declaration of the same name overwrites an earlier one.
            locals[declaration.Groups["name"].Value] = rhs.Trim();
        }

        return locals;
    }

    /// <summary>
    /// Repeats substitution so that locals referring to other locals are expanded in turn, stopping
    /// as soon as a pass changes nothing.
    /// </summary>
    private static string InlineSimpleLocals(string argument, IReadOnlyDictionary<string, string> locals)
    {
        if (locals.Count == 0)
        {
            return argument;
        }

        var current = argument;
        // At most locals.Count passes run. This resolves a chain such as b = Path.Combine(a, "x")
        // with a = Dts.Variables[...] in two passes, and it stops a self-referencing local like p
        // = Path.Combine(p, "x") from expanding forever.
        for (var pass = 0; pass < locals.Count; pass++)
        {
            var inlined = SubstituteLocalIdentifiers(current, locals);
            if (ReferenceEquals(inlined, current) || string.Equals(inlined, current, StringComparison.Ordinal))
            {
                break;
            }

            current = inlined;
        }

        return current;
    }

    /// <summary>
    /// Single pass that replaces identifiers naming collected locals with their right-hand text,
    /// copying string literals unchanged.
    /// </summary>
    private static string SubstituteLocalIdentifiers(string text, IReadOnlyDictionary<string, string> locals)
    {
        var output = new System.Text.StringBuilder();
        var inString = false;
        var verbatim = false;
        var escaped = false;
        var index = 0;
        while (index < text.Length)
        {
            var c = text[index];
            if (inString)
            {
                output.Append(c);
                // In a verbatim literal a doubled quote is an escaped quote, so both characters
                // are copied and the literal stays open.
                if (verbatim && c == '"')
                {
                    if (index + 1 < text.Length && text[index + 1] == '"')
                    {
                        output.Append(text[index + 1]);
                        index += 2;
                        continue;
                    }

                    inString = false;
                }
                else if (!verbatim && escaped)
                {
                    escaped = false;
                }
                else if (!verbatim && c == '\\')
                {
                    escaped = true;
                }
                else if (!verbatim && c == '"')
                {
                    inString = false;
                }

                index++;
                continue;
            }

            // An @" pair opens a verbatim literal, in which backslashes do not escape.
            if (c == '@' && index + 1 < text.Length && text[index + 1] == '"')
            {
                inString = true;
                verbatim = true;
                output.Append('@');
                output.Append('"');
                index += 2;
                continue;
            }

            if (c == '"')
            {
                inString = true;
                verbatim = false;
                output.Append(c);
                index++;
                continue;
            }

            // Reads a maximal run of letters, digits and underscores as one identifier, so a local
            // named path does not match inside pathName.
            if (char.IsLetter(c) || c == '_')
            {
                var start = index;
                index++;
                while (index < text.Length && (char.IsLetterOrDigit(text[index]) || text[index] == '_'))
                {
                    index++;
                }

                var identifier = text[start..index];
                // A name right after '.' is a member access, such as .Value, and is never
                // replaced.
                if (start > 0 && text[start - 1] == '.')
                {
                    output.Append(identifier);
                    continue;
                }

                if (locals.TryGetValue(identifier, out var replacement))
                {
                    output.Append(replacement);
                }
                else
                {
                    output.Append(identifier);
                }

                continue;
            }

            // Any other character, including digits and operators, is copied as-is.
            output.Append(c);
            index++;
        }

        return output.ToString();
    }

    /// <summary>
    /// Returns the raw, untrimmed text from start up to, but not including, the first ';' outside a
    /// string literal, and false when there is none.
    /// </summary>
    private static bool TryReadUntilSemicolon(string source, int start, out string rhs)
    {
        rhs = string.Empty;
        var inString = false;
        var verbatim = false;
        var escaped = false;
        for (var index = start; index < source.Length; index++)
        {
            var c = source[index];
            if (inString)
            {
                if (verbatim && c == '"')
                {
                    // A doubled quote inside a verbatim literal is skipped over without ending the
                    // literal.
                    if (index + 1 < source.Length && source[index + 1] == '"')
                    {
                        index++;
                        continue;
                    }

                    inString = false;
                }
                else if (!verbatim && escaped)
                {
                    escaped = false;
                }
                else if (!verbatim && c == '\\')
                {
                    escaped = true;
                }
                else if (!verbatim && c == '"')
                {
                    inString = false;
                }

                continue;
            }

            if (c == '@' && index + 1 < source.Length && source[index + 1] == '"')
            {
                inString = true;
                verbatim = true;
                index++;
                continue;
            }

            if (c == '"')
            {
                inString = true;
                verbatim = false;
                continue;
            }

            if (c == ';')
            {
                rhs = source[start..index];
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes one pair of outer parentheses only when the '(' at the start closes at the very last
    /// character; otherwise the trimmed term is returned unchanged.
    /// </summary>
    private static string StripOneBalancedWrapper(string term)
    {
        var trimmed = term.Trim();
        if (trimmed.Length < 2 || trimmed[0] != '(' || trimmed[^1] != ')')
        {
            return trimmed;
        }

        var depth = 0;
        var inString = false;
        var verbatim = false;
        var escaped = false;
        for (var index = 0; index < trimmed.Length; index++)
        {
            var c = trimmed[index];
            if (inString)
            {
                if (verbatim && c == '"')
                {
                    if (index + 1 < trimmed.Length && trimmed[index + 1] == '"')
                    {
                        index++;
                    }
                    else
                    {
                        inString = false;
                    }
                }
                else if (!verbatim && escaped)
                {
                    escaped = false;
                }
                else if (!verbatim && c == '\\')
                {
                    escaped = true;
                }
                else if (!verbatim && c == '"')
                {
                    inString = false;
                }

                continue;
            }

            if (c == '@' && index + 1 < trimmed.Length && trimmed[index + 1] == '"')
            {
                inString = true;
                verbatim = true;
                index++;
                continue;
            }

            if (c == '"')
            {
                inString = true;
                verbatim = false;
                continue;
            }

            if (c == '(')
            {
                depth++;
                continue;
            }

            if (c == ')')
            {
                depth--;
                if (depth == 0)
                {
                    // For "(a) + (b)" the first '(' closes at index 2, not at the end, so nothing
                    // is stripped.
                    return index == trimmed.Length - 1
                        ? trimmed[1..^1].Trim()
                        : trimmed;
                }
            }
        }

        return trimmed;
    }

    /// <summary>
    /// Reports any '+' outside string literals regardless of parentheses, so a '+' inside call
    /// arguments also counts.
    /// </summary>
    private static bool ContainsPlusOutsideStrings(string text)
    {
        var inString = false;
        var verbatim = false;
        var escaped = false;
        for (var index = 0; index < text.Length; index++)
        {
            var c = text[index];
            if (inString)
            {
                if (verbatim && c == '"')
                {
                    if (index + 1 < text.Length && text[index + 1] == '"')
                    {
                        index++;
                    }
                    else
                    {
                        inString = false;
                    }

                    continue;
                }

                if (!verbatim && escaped)
                {
                    escaped = false;
                    continue;
                }

                if (!verbatim && c == '\\')
                {
                    escaped = true;
                    continue;
                }

                if (!verbatim && c == '"')
                {
                    inString = false;
                }

                continue;
            }

            if (c == '@' && index + 1 < text.Length && text[index + 1] == '"')
            {
                inString = true;
                verbatim = true;
                index++;
                continue;
            }

            if (c == '"')
            {
                inString = true;
                verbatim = false;
                continue;
            }

            if (c == '+')
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Recognizes a condition ? "literal" : "literal" term whose condition contains a Dts.Variables
    /// reference. For example, (bool)Dts.Variables["User::IsFull"].Value ? "FULL" : "DELTA" yields
    /// Conditional(User_IsFull, FULL, DELTA).
    /// </summary>
    private static bool TryReadTernary(string term, out SsisScriptTextPart? part)
    {
        part = null;
        var question = IndexAtDepthZero(term, '?');
        // The ':' search starts after the '?', and colons inside literals, such as in
        // "User::IsFull", are skipped by the string tracking.
        var colon = question < 0 ? -1 : IndexAtDepthZero(term, ':', question + 1);
        if (question < 0 || colon < 0)
        {
            return false;
        }

        // Everything before '?' is the condition, but only the variable name is taken from it;
        // casts or other text around the reference are not kept.
        var condition = term[..question];
        var whenTrueRaw = term[(question + 1)..colon].Trim();
        var whenFalseRaw = term[(colon + 1)..].Trim();
        // Both branches must each be exactly one complete string literal; a branch holding a
        // variable or a call fails the match.
        if (!TryReadStringLiteral(whenTrueRaw, out var whenTrue) || whenTrue is null
            || !TryReadStringLiteral(whenFalseRaw, out var whenFalse) || whenFalse is null)
        {
            return false;
        }

        if (!TryReadVariable(condition, out var variableName) || variableName is null)
        {
            return false;
        }

        part = SsisScriptTextPart.Conditional(variableName, whenTrue, whenFalse);
        return true;
    }

    /// <summary>
    /// Takes the name between the first Dts.Variables[" prefix and the next quote; text after it,
    /// such as ].Value.ToString(), and any later reference in the same term are ignored.
    /// </summary>
    private static bool TryReadVariable(string term, out string? variableName)
    {
        variableName = null;
        const string prefix = "Dts.Variables[\"";
        var start = term.IndexOf(prefix, StringComparison.Ordinal);
        if (start < 0)
        {
            return false;
        }

        start += prefix.Length;
        var end = term.IndexOf('"', start);
        if (end < 0)
        {
            return false;
        }

        variableName = SanitizeVariableName(term[start..end]);
        // A name that sanitizes to empty, for example one made only of '$' or colons, counts as no
        // variable.
        return variableName.Length > 0;
    }

    /// <summary>
    /// Turns an SSIS package variable name into an identifier: drops '$', maps spaces, dots and colons
    /// to underscores, trims underscores from both ends and collapses repeated underscores.
    /// </summary>
    public static string SanitizeVariableName(string rawName)
    {
        // Example: "$Package::Dir" drops '$' and maps the colons, giving "Package__Dir", which
        // collapses to "Package_Dir".
        var builder = new System.Text.StringBuilder(rawName.Length);
        foreach (var character in rawName)
        {
            if (character == '$')
            {
                continue;
            }

            builder.Append(character is ' ' or '.' or ':' ? '_' : character);
        }

        // Trimming comes before collapsing, and collapsing never creates a leading or trailing
        // underscore.
        var collapsed = builder.ToString().Trim('_');
        // Repeats because one Replace pass turns "___" into "__", which needs a second pass to
        // become "_".
        while (collapsed.Contains("__", StringComparison.Ordinal))
        {
            collapsed = collapsed.Replace("__", "_", StringComparison.Ordinal);
        }

        return collapsed;
    }

    /// <summary>
    /// Succeeds only when the trimmed term is exactly one regular or verbatim literal; interpolated
    /// strings starting with '$' are rejected.
    /// </summary>
    private static bool TryReadStringLiteral(string term, out string? value)
    {
        value = null;
        var trimmed = term.Trim();
        var verbatim = trimmed.StartsWith("@\"", StringComparison.Ordinal);
        if (!verbatim && !trimmed.StartsWith('"'))
        {
            return false;
        }

        var index = verbatim ? 2 : 1;
        var buffer = new System.Text.StringBuilder();
        for (; index < trimmed.Length; index++)
        {
            var c = trimmed[index];
            if (verbatim && c == '"')
            {
                if (index + 1 < trimmed.Length && trimmed[index + 1] == '"')
                {
                    buffer.Append('"');
                    index++;
                    continue;
                }

                value = buffer.ToString();
                // The closing quote must be the last character, so "a".ToUpper() returns false
                // even though value has been set; this is why callers also check the result flag.
                return index == trimmed.Length - 1;
            }

            // Unescapes \n, \r, \t, \\ and \"; any other escaped character is kept without its
            // backslash.
            if (!verbatim && c == '\\' && index + 1 < trimmed.Length)
            {
                var escaped = trimmed[index + 1];
                buffer.Append(escaped switch
                {
                    'n' => '\n',
                    'r' => '\r',
                    't' => '\t',
                    '\\' => '\\',
                    '"' => '"',
                    _ => escaped
                });
                index++;
                continue;
            }

            if (!verbatim && c == '"')
            {
                value = buffer.ToString();
                return index == trimmed.Length - 1;
            }

            buffer.Append(c);
        }

        // An unterminated literal returns false with value still null.
        return false;
    }

    /// <summary>
    /// Splits on '+' that lies outside string literals and outside parentheses or brackets; the
    /// returned segments are untrimmed.
    /// </summary>
    private static List<string> SplitOnPlus(string expression)
    {
        var terms = new List<string>();
        var depth = 0;
        var inString = false;
        var verbatim = false;
        var escaped = false;
        var segmentStart = 0;
        for (var index = 0; index < expression.Length; index++)
        {
            var c = expression[index];
            if (inString)
            {
                if (verbatim && c == '"')
                {
                    if (index + 1 < expression.Length && expression[index + 1] == '"')
                    {
                        index++;
                    }
                    else
                    {
                        inString = false;
                    }

                    continue;
                }

                if (!verbatim && escaped)
                {
                    escaped = false;
                    continue;
                }

                if (!verbatim && c == '\\')
                {
                    escaped = true;
                    continue;
                }

                if (!verbatim && c == '"')
                {
                    inString = false;
                }

                continue;
            }

            if (c == '@' && index + 1 < expression.Length && expression[index + 1] == '"')
            {
                inString = true;
                verbatim = true;
                index++;
                continue;
            }

            if (c == '"')
            {
                inString = true;
                verbatim = false;
                continue;
            }

            // Square brackets are counted along with parentheses, so a '+' inside an indexer does
            // not split; a closing bracket only decrements when depth is above zero, so a stray
            // ')' cannot make depth negative.
            if (c == '(' || c == '[')
            {
                depth++;
                continue;
            }

            if ((c == ')' || c == ']') && depth > 0)
            {
                depth--;
                continue;
            }

            if (c == '+' && depth == 0)
            {
                terms.Add(expression[segmentStart..index]);
                segmentStart = index + 1;
            }
        }

        // The final segment is always added, so the list is never empty and an expression without
        // a top-level '+' comes back as one term.
        terms.Add(expression[segmentStart..]);
        return terms;
    }

    /// <summary>
    /// Splits the argument list that starts at openParenIndex into raw, untrimmed argument texts.
    /// </summary>
    private static bool TryReadArguments(string source, int openParenIndex, out List<string> arguments)
    {
        arguments = [];
        var depth = 0;
        var inString = false;
        var verbatim = false;
        var escaped = false;
        // The scan starts on the '(' itself so depth becomes 1 at once, while the first argument
        // begins just after it.
        var segmentStart = openParenIndex + 1;
        for (var index = openParenIndex; index < source.Length; index++)
        {
            var c = source[index];
            if (inString)
            {
                if (verbatim && c == '"')
                {
                    if (index + 1 < source.Length && source[index + 1] == '"')
                    {
                        index++;
                    }
                    else
                    {
                        inString = false;
                    }

                    continue;
                }

                if (!verbatim && escaped)
                {
                    escaped = false;
                    continue;
                }

                if (!verbatim && c == '\\')
                {
                    escaped = true;
                    continue;
                }

                if (!verbatim && c == '"')
                {
                    inString = false;
                }

                continue;
            }

            if (c == '@' && index + 1 < source.Length && source[index + 1] == '"')
            {
                inString = true;
                verbatim = true;
                index++;
                continue;
            }

            if (c == '"')
            {
                inString = true;
                verbatim = false;
                continue;
            }

            if (c == '(')
            {
                depth++;
                continue;
            }

            if (c == ')')
            {
                depth--;
                if (depth == 0)
                {
                    // The last argument is added at the matching ')', so "()" yields a single
                    // empty argument.
                    arguments.Add(source[segmentStart..index]);
                    return true;
                }

                continue;
            }

            // Only commas at depth 1 separate arguments; commas inside nested calls stay within
            // their argument.
            if (c == ',' && depth == 1)
            {
                arguments.Add(source[segmentStart..index]);
                segmentStart = index + 1;
            }
        }

        // Reaching the end without a matching ')' fails and leaves the arguments collected so far
        // unused.
        return false;
    }

    /// <summary>
    /// Returns the index of the first target character outside string literals and outside
    /// parentheses, or -1 when there is none; square brackets are not counted.
    /// </summary>
    private static int IndexAtDepthZero(string text, char target, int start = 0)
    {
        var depth = 0;
        var inString = false;
        var verbatim = false;
        var escaped = false;
        for (var index = start; index < text.Length; index++)
        {
            var c = text[index];
            if (inString)
            {
                if (verbatim && c == '"')
                {
                    // A doubled quote keeps the verbatim literal open and is skipped as a pair.
                    inString = index + 1 < text.Length && text[index + 1] == '"';
                    if (inString)
                    {
                        index++;
                    }

                    continue;
                }

                if (!verbatim && escaped)
                {
                    escaped = false;
                    continue;
                }

                if (!verbatim && c == '\\')
                {
                    escaped = true;
                    continue;
                }

                if (!verbatim && c == '"')
                {
                    inString = false;
                }

                continue;
            }

            if (c == '"')
            {
                inString = true;
                // A quote is taken as opening a verbatim literal when the character just before it
                // is '@'.
                verbatim = index > 0 && text[index - 1] == '@';
                continue;
            }

            if (c == '(')
            {
                depth++;
                continue;
            }

            if (c == ')' && depth > 0)
            {
                depth--;
                continue;
            }

            if (c == target && depth == 0)
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns text.Length when only whitespace remains, which is why callers check the bound
    /// before indexing.
    /// </summary>
    private static int SkipWhitespace(string text, int index)
    {
        while (index < text.Length && char.IsWhiteSpace(text[index]))
        {
            index++;
        }

        return index;
    }
}
