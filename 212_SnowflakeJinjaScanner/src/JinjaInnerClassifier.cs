/*
 * Maps the non-whitespace tokens inside one block to a construct kind. Expressions are judged by
 * their leading identifier: this, target and adapter by dotted member shape, everything else only
 * in the shape name(...), with ref and source also checking their arguments. Statements are judged
 * by their leading keyword alone, except set, which is split by whether an '=' follows. Input that
 * fits no rule, including an empty list or a non-identifier first token, yields the matching
 * Unsupported kind.
 */
namespace Snowflake.Jinja.Scanner;

internal static class JinjaInnerClassifier
{
    public static JinjaConstructKind ClassifyExpression(IReadOnlyList<JinjaToken> innerNonWs)
    {
        if (innerNonWs.Count == 0)
            return JinjaConstructKind.UnsupportedExpression;

        var first = innerNonWs[0];
        if (first.Kind != JinjaTokenKind.Identifier)
            return JinjaConstructKind.UnsupportedExpression;

        // This switch returns only on a match; a this, target or adapter of another shape falls
        // through to the call-shape test and then the default branch, so this(x) ends up
        // UnsupportedExpression.
        switch (first.Lexeme)
        {
            case Keywords.This:
                if (IsBareOrMemberAccess(innerNonWs))
                    return JinjaConstructKind.This;
                break;
            case Keywords.Target:
                // target needs at least one member, so a bare target is unsupported while a bare
                // this is accepted.
                if (IsMemberAccess(innerNonWs))
                    return JinjaConstructKind.Target;
                break;
            case Keywords.Adapter:
                if (IsMemberAccess(innerNonWs) || IsMemberCall(innerNonWs))
                    return JinjaConstructKind.Adapter;
                break;
        }

        if (!IsCallShape(innerNonWs))
            return JinjaConstructKind.UnsupportedExpression;

        switch (first.Lexeme)
        {
            case Keywords.Ref:
                return MatchRefArgs(GetCallArgs(innerNonWs))
                    ? JinjaConstructKind.Ref
                    : JinjaConstructKind.UnsupportedExpression;
            case Keywords.Source:
                return MatchSourceArgs(GetCallArgs(innerNonWs))
                    ? JinjaConstructKind.Source
                    : JinjaConstructKind.UnsupportedExpression;
            // var, config and run_query are accepted with any argument tokens, including none,
            // since only the outer call shape was checked.
            case Keywords.Var:
                return JinjaConstructKind.Var;
            case Keywords.Config:
                return JinjaConstructKind.Config;
            case Keywords.RunQuery:
                return JinjaConstructKind.RunQuery;
            default:
                return JinjaConstructKind.UnsupportedExpression;
        }
    }

    public static JinjaConstructKind ClassifyStatement(IReadOnlyList<JinjaToken> innerNonWs)
    {
        if (innerNonWs.Count == 0)
            return JinjaConstructKind.UnsupportedStatement;

        var first = innerNonWs[0];
        if (first.Kind != JinjaTokenKind.Identifier)
            return JinjaConstructKind.UnsupportedStatement;

        switch (first.Lexeme)
        {
            case Keywords.If: return JinjaConstructKind.If;
            case Keywords.Elif: return JinjaConstructKind.Elif;
            case Keywords.Else: return JinjaConstructKind.Else;
            case Keywords.EndIf: return JinjaConstructKind.EndIf;
            case Keywords.For: return JinjaConstructKind.For;
            case Keywords.EndFor: return JinjaConstructKind.EndFor;
            case Keywords.Set: return ClassifySet(innerNonWs);
            case Keywords.EndSet: return JinjaConstructKind.EndSet;
            case Keywords.Raw: return JinjaConstructKind.Raw;
            case Keywords.EndRaw: return JinjaConstructKind.EndRaw;
            case Keywords.Macro: return JinjaConstructKind.MacroDef;
            case Keywords.EndMacro: return JinjaConstructKind.EndMacro;
            case Keywords.Block: return JinjaConstructKind.Block;
            case Keywords.EndBlock: return JinjaConstructKind.EndBlock;
            case Keywords.Include: return JinjaConstructKind.Include;
            case Keywords.Import: return JinjaConstructKind.Import;
            // A from ... import statement is reported as Import, the same as import.
            case Keywords.From: return JinjaConstructKind.Import;
            default: return JinjaConstructKind.UnsupportedStatement;
        }
    }

    /// <summary>
    /// Any '=' operator after the keyword marks an inline assignment such as set x = 1; without one
    /// it is the block form closed by endset. Because the tokenizer splits "==" into two '='
    /// tokens, a comparison also counts as an assignment.
    /// </summary>
    private static JinjaConstructKind ClassifySet(IReadOnlyList<JinjaToken> nonWs)
    {
        for (int i = 1; i < nonWs.Count; i++)
        {
            if (nonWs[i].Kind != JinjaTokenKind.Operator) continue;
            if (nonWs[i].Lexeme != "=") continue;
            return JinjaConstructKind.Set;
        }
        return JinjaConstructKind.SetBlock;
    }

    private static bool IsBareOrMemberAccess(IReadOnlyList<JinjaToken> nonWs)
    {
        if (nonWs.Count == 1) return true;
        return IsMemberAccess(nonWs);
    }

    /// <summary>
    /// True when the non-whitespace token run looks like
    /// <c>base (.ident)+</c> with no parentheses.
    /// </summary>
    private static bool IsMemberAccess(IReadOnlyList<JinjaToken> nonWs)
    {
        // The run must alternate Identifier, Dot, Identifier, which forces an odd count of at
        // least three: this.x has 3 tokens, this.x.y has 5.
        if (nonWs.Count < 3 || nonWs.Count % 2 == 0) return false;
        for (int i = 0; i < nonWs.Count; i++)
        {
            var want = i % 2 == 0 ? JinjaTokenKind.Identifier : JinjaTokenKind.Dot;
            if (nonWs[i].Kind != want) return false;
        }
        return true;
    }

    /// <summary>
    /// True when the non-whitespace token run looks like
    /// <c>base (.ident)+ ( ... )</c> where the left paren separates the
    /// pure-identifier dotted prefix from the call suffix.
    /// </summary>
    private static bool IsMemberCall(IReadOnlyList<JinjaToken> nonWs)
    {
        // Five tokens is the smallest match, as in adapter . f ( ). Only the prefix before the
        // first '(' and the final ')' are checked; the tokens between them are not.
        if (nonWs.Count < 5) return false;
        if (nonWs[^1].Kind != JinjaTokenKind.RParen) return false;
        int lParen = -1;
        for (int i = 0; i < nonWs.Count; i++)
        {
            if (nonWs[i].Kind == JinjaTokenKind.LParen)
            {
                lParen = i;
                break;
            }
        }
        // The first '(' must sit at an odd index of at least 3, which is exactly where an
        // alternating dotted prefix ends, e.g. index 3 in adapter.f(...).
        if (lParen < 3 || lParen % 2 == 0) return false;
        for (int i = 0; i < lParen; i++)
        {
            var want = i % 2 == 0 ? JinjaTokenKind.Identifier : JinjaTokenKind.Dot;
            if (nonWs[i].Kind != want) return false;
        }
        return true;
    }

    /// <summary>
    /// True when the non-whitespace token run is exactly
    /// <c>ident ( ... )</c> starting with an identifier.
    /// </summary>
    private static bool IsCallShape(IReadOnlyList<JinjaToken> nonWs)
    {
        // Only the first two tokens and the last one are checked, so nesting and balance inside
        // the parentheses are left to the argument matchers.
        if (nonWs.Count < 3) return false;
        if (nonWs[0].Kind != JinjaTokenKind.Identifier) return false;
        if (nonWs[1].Kind != JinjaTokenKind.LParen) return false;
        if (nonWs[^1].Kind != JinjaTokenKind.RParen) return false;
        return true;
    }

    private static List<JinjaToken> GetCallArgs(IReadOnlyList<JinjaToken> nonWs)
    {
        // Takes every token between the outer parentheses; Count is at least 3 after IsCallShape,
        // so the capacity is never negative.
        var args = new List<JinjaToken>(nonWs.Count - 3);
        for (int i = 2; i < nonWs.Count - 1; i++)
            args.Add(nonWs[i]);
        return args;
    }

    private static bool MatchRefArgs(List<JinjaToken> args)
    {
        return MatchCallArgs(args, minStringArgs: 1, maxStringArgs: 2);
    }

    private static bool MatchSourceArgs(List<JinjaToken> args)
    {
        return MatchCallArgs(args, minStringArgs: 2, maxStringArgs: 2);
    }

    /// <summary>
    /// Accepts comma-separated positional string literals followed by keyword arguments of the form
    /// name=literal, where the literal is a string, number or identifier. A string after a keyword
    /// argument is rejected. Example: ref('pkg', 'model', v=2) gives two strings and one keyword,
    /// within ref's range of 1 to 2; source('a') has one string and fails source's exact count of
    /// 2.
    /// </summary>
    private static bool MatchCallArgs(
        List<JinjaToken> args, int minStringArgs, int maxStringArgs)
    {
        // An empty argument list passes only when no strings are required, which never holds for
        // ref or source.
        if (args.Count == 0)
            return minStringArgs == 0;

        int stringArgs = 0;
        bool keywordSeen = false;
        int idx = 0;
        while (idx < args.Count)
        {
            // The idx + 2 < Count test guarantees the name, '=' and value all exist before they
            // are read.
            if (idx + 2 < args.Count
                && args[idx].Kind == JinjaTokenKind.Identifier
                && args[idx + 1].Kind == JinjaTokenKind.Operator
                && args[idx + 1].Lexeme == "="
                && IsLiteralLike(args[idx + 2]))
            {
                keywordSeen = true;
                idx += 3;
            }
            else if (!keywordSeen && args[idx].Kind == JinjaTokenKind.StringLit)
            {
                stringArgs++;
                idx++;
            }
            else
            {
                return false;
            }

            if (idx == args.Count)
                break;
            // After each argument the next token must be a comma, and a comma must be followed by
            // another argument, so a trailing comma fails.
            if (args[idx].Kind != JinjaTokenKind.Comma)
                return false;
            idx++;
            if (idx == args.Count)
                return false;
        }
        if (stringArgs < minStringArgs || stringArgs > maxStringArgs)
            return false;
        return true;
    }

    private static bool IsLiteralLike(JinjaToken t) =>
        t.Kind == JinjaTokenKind.StringLit
        || t.Kind == JinjaTokenKind.Number
        || t.Kind == JinjaTokenKind.Identifier;

    /// <summary>
    /// The switch statements compare these strings case-sensitively, so IF or Ref are not
    /// recognized.
    /// </summary>
    private static class Keywords
    {
        public const string If = "if";
        public const string Elif = "elif";
        public const string Else = "else";
        public const string EndIf = "endif";
        public const string For = "for";
        public const string EndFor = "endfor";
        public const string Set = "set";
        public const string EndSet = "endset";
        public const string Raw = "raw";
        public const string EndRaw = "endraw";
        public const string Macro = "macro";
        public const string EndMacro = "endmacro";
        public const string Block = "block";
        public const string EndBlock = "endblock";
        public const string Include = "include";
        public const string Import = "import";
        public const string From = "from";
        public const string Ref = "ref";
        public const string Source = "source";
        public const string Var = "var";
        public const string Config = "config";
        public const string RunQuery = "run_query";
        public const string This = "this";
        public const string Target = "target";
        public const string Adapter = "adapter";
    }
}
